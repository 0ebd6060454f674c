/*
 * Command that writes one value under Key into the layer's preferences in the chosen Source.
 * GetDesc and GetArrowDesc build editor text from the same fields.
 */
using UnityEngine;

public class CommandSaveMelmelinPref : CommandBase
{
	public enum ValueType
	{
		Bool,
		Int,
		String
	}

	public enum ActionType
	{
		Set,
		Add
	}

	public string Key = "Key";
	public ValueType Type = ValueType.Bool;
	/// <summary>
	/// Add only affects Int values; Bool and String are always set.
	/// </summary>
	public ActionType Action = ActionType.Set;
	
	public bool Bool = false;
	public int Int = 0;
	public string String = string.Empty;

	public PrefsSource Source = PrefsSource.GameSession;

	public override void Run(LayerController layer)
    {
        base.Run(layer);
		
		switch (Type)
		{
			case ValueType.Bool:
				layer.SetBool(Key, Bool, Source);
				break;
			case ValueType.Int:
				// Add reads the stored value, defaulting to 0, and adds Int: a stored 3 with Int 2
				// saves 5.
				layer.SetInt(Key, Action == ActionType.Set ? Int : Int + layer.GetInt(Key, Source, 0), Source);
				break;
			case ValueType.String:
				layer.SetString(Key, String, Source);
				break;
		}
    }

    public override string GetDesc()
	{
		string val = GetValue();
		return "Save MELMELIN Event " + Key + " = " + val;
	}
	
	public string GetValue()
	{
		switch (Type)
		{
			case ValueType.Bool:
				return Bool.ToString();
			case ValueType.Int:
				return Int.ToString();
			case ValueType.String:
				return String;
		}
		// Reached only if Type holds a value outside the enum.
		return "ERROR";
	}
	
	public string GetArrowDesc()
	{
		string desc = string.Empty;
		if (Type == ValueType.Int && Action == ActionType.Add)
			desc = "Add ";
		else
			desc = "Set ";
		return desc + GetValue();
	}
}
