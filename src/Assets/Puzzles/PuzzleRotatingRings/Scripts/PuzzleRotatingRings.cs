/*
 * Builds a rotating-rings puzzle. At start, one copy of the template ring is spawned for each
 * RingDesc, and the layer's puzzle-started triggers run. Each copy gets its own material copy, the
 * shared texture and a random starting angle. The textures list holds the spawned rings in spawn
 * order, and it is the state Setup and Check share. Check compares the z angles along that list.
 * When the puzzle counts as aligned, it runs the layer's puzzle-finished triggers and sets
 * IsSolved.
 */
using UnityEngine;

public class PuzzleRotatingRings : MonoBehaviour 
{
  public bool DeBug = false;

  [HideInInspector]
  public bool IsSolved = false;

  [SerializeField]
  public float AccuracyInDegrees = 1.5f;
  
  public Texture2D texture;
  public enum RotationDirection
  {
    Both,
    Clockwise,
    AntiClockwise
  }

  public enum DependencyRotation
  {
    Same,
    Opposite
  }

  [System.Serializable]
  public class DepencencyDesc
  {
    public int RingNumber;
    public DependencyRotation Rotation;
    [Range(0f, 3f)]public float RotationSpeed = 1f;
  }
  
  [System.Serializable]
  public class RingDesc
  {
    public RotationDirection Rotation;
    [Range(0f, 1f)]
    public float Width01=1;
    [Range(0f, 10f)]
    public float RotationSpeed=1;
    public DepencencyDesc[] Dependencies = new DepencencyDesc[]{};
  }

  public LayerController Layer;

  [SerializeField]
  public RingDesc[] Rings;

  [SerializeField]
  private PuzzleRingsItemCollider template;
  [SerializeField]
  private Material material;

  [System.NonSerialized]
  public System.Collections.Generic.List<UITexture> textures = new System.Collections.Generic.List<UITexture>();

  // Use this for initialization
  void Start () 
  {
    Setup();

    Layer.ActivateLayer(true);
  }
  
  private void Setup () 
  {
    // The template stays hidden, so only its clones appear as rings.
    template.gameObject.SetActive(false);
    
    // Reset list
    textures.Clear();

    Rings.Foreach((el, i) =>
    {
      var item = Object.Instantiate(template.gameObject) as GameObject;
      item.SetActive(true);
      item.name = "Ring" + i.ToString("00");
      item.transform.parent = transform;
      item.transform.localPosition = Vector3.zero;
      item.transform.localScale = Vector3.one;
      item.transform.localRotation = Quaternion.identity;
      item.layer = gameObject.layer;

      var ring = item.GetComponent<PuzzleRingsItemCollider>();
      ring.Setup(this, i, Rings[i].Width01);

      var uitext = item.GetComponent<UITexture>();

      // ++++ MATERIAL
      uitext.material = Object.Instantiate(material) as Material;
      // THE TEXTURE.
      uitext.mainTexture = texture;
      // The depth
      uitext.depth = Rings.Length - i + 1;
      // _Radius2 gets the squared half-width; Width01 0.8 gives 0.8 * 0.8 / 4 = 0.16. The depth
      // above gives ring 0 the largest value, Rings.Length + 1, and the last ring 2.
      uitext.material.SetFloat("_Radius2", el.Width01 * el.Width01 / 4f);
      textures.Add(uitext);

      // The integer Random.Range gives whole degrees from 0 to 359, and this replaces the identity
      // rotation set earlier.
      item.transform.localRotation = Quaternion.Euler(0, 0, Random.Range(0, 360));
    });

    // Check action.
    Layer.Actions.ForEach(action =>
    {
      // The 'as' cast turns triggers of any other type into null, and the null check below skips
      // them.
      action.Triggers.ConvertAll(el => el as TriggerPuzzleStarted).ForEach(el =>
      {
        if (el != null) el.Run();
      });
    });
  }
  
  public void Check()
  {
    // With no rings spawned there is nothing to compare, so the puzzle cannot be solved here.
    if(textures.Count == 0) return;
    
    var aligned = true;
    var prevRot = textures[0].transform.localRotation.eulerAngles.z;
    foreach (var item in textures) 
    {
      var currRot = item.transform.localRotation.eulerAngles.z;
      // Each ring is compared with the previous one, not with ring 0, and DeltaAngle handles the
      // wrap, so 359 and 1 differ by 2. With accuracy 1.5, angles 0, 1.4 and 2.8 all pass.
      aligned &= Mathf.Abs(Mathf.DeltaAngle(prevRot, currRot)) <= AccuracyInDegrees;
      if(!aligned) break;
      prevRot = currRot;
    }
    
    // Success is held back while DeBug is on or the left mouse button is down, so alignment only
    // counts once the button is released.
    if (aligned && !DeBug && !Input.GetMouseButton(0)) 
    {
      // Success action. 
      Layer.Actions.ForEach(action =>
      {
        action.Triggers.ConvertAll(el => el as TriggerPuzzleFinished).ForEach(el =>
        {
          if (el != null) el.Run();
        });
      });
      
      IsSolved = true;

      Debug.Log("Ok");
    } 
  }

  
}
