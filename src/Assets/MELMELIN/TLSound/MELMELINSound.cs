/*
 * Each time the component is enabled, it sets up an AudioSource on this object from the serialized
 * SFX and plays its clip, reusing a source that is already there.
 */
using UnityEngine;

[AddComponentMenu("MELMELIN/Interaction/Sound")]
public class MELMELINSound : MonoBehaviour 
{
  [SerializeField]
  private SFX sound;
  
  private AudioSource source;
  
  private void OnEnable() 
  {
    source = gameObject.GetComponent<AudioSource>();
    if(source == null) source = gameObject.AddComponent<AudioSource>();
    source.playOnAwake = false;

    source.volume = sound.Equilizer.Volume;
    source.pitch = sound.Equilizer.Pitch;
    source.loop = sound.Loop;

      source.clip = sound.Clip;
      source.Play();


  }
}
