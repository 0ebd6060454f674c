/*
 * Keeps named text items, each optionally tied to a UILabel, and copies each item's Text into its
 * label at start. Text2 reads from the label when there is one and writes to both.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryManager : Singleton<StoryManager> 
{
  [System.Serializable]
  public class Item
  {
    public UILabel Label;
    public string Name = string.Empty;
    public string Text = string.Empty;

    public string Text2 
    {
      get{
        return Label != null ? Label.text : Text;
      }
      set{
        Text = value;
        if(Label != null) Label.text = value;
      }
    }
  }
  
  public List<Item> Items = new List<Item>();
  
	// Use this for initialization
	void Start () 
	{
      foreach(var item in Items)
      {
        if(item.Label != null) item.Label.text = item.Text;
      }
	}
}
