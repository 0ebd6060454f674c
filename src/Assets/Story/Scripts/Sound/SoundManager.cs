/*
 * Plays sound effects from a pool of AudioSources kept as children of the manager. An SFX bundles
 * a clip and a loop flag with an Equilizer. The Equilizer's Volume and Pitch return a fresh random
 * value between min and max on every read. PlaySound reuses the first source that is not playing
 * and adds one more source when all are busy.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SFX 
{
  public AudioClip Clip;
  public Equilizer Equilizer = new Equilizer();
  public bool Loop = false;
}

[System.Serializable]
public class Equilizer
{
  [Range(0f, 1f)]
  public float VolumeMin = 1f;
  [Range(0f, 1f)]
  public float VolumeMax = 1f;

  [Range(-3f, 3f)]
  public float PitchMin = 1f;
  [Range(-3f, 3f)]
  public float PitchMax = 1f;
  
  public float Volume
  {
    get{
      return Random.Range(VolumeMin, VolumeMax);
    }
  }
  public float Pitch
  {
    get{
      return Random.Range(PitchMin, PitchMax);
    }
  }
}

public class SoundManager : Singleton<SoundManager>
{
  [SerializeField]
  private int poolSize = 10;
  
  private List<AudioSource> audioPool;
  
  protected override void Initialize ()
  {
    audioPool = new List<AudioSource>();
    
    for (int i = 0; i < poolSize; i++) 
    {
      AddSource();
    }
  }
  
  public void PlaySound(SFX sound)
  {
    if(sound == null || sound.Clip == null) return;
    
    // Looping sources keep isPlaying true, so they are not reused while they play.
    var source = audioPool.Find(el => !el.isPlaying);
    if(source == null) source = AddSource();
    
    if(source != null) 
    {
      source.clip = sound.Clip;
      source.volume = sound.Equilizer.Volume;
      source.pitch = sound.Equilizer.Pitch;
      source.loop = sound.Loop;
      
      source.Play();
    }
  }

  private AudioSource AddSource() 
  {
      // Names count from 1 by pool size, so the eleventh source is AudioSource_11.
      var source = new GameObject("AudioSource_" + (audioPool.Count + 1), typeof(AudioSource)).GetComponent<AudioSource>();
      source.gameObject.transform.parent = transform;
      source.playOnAwake = false;
      source.loop = false;
      source.minDistance = 0f;
      source.maxDistance = 80f;
      // Linear rolloff with a maximum distance of 80 makes 3D playback fade to silence at 80
      // units.
      source.rolloffMode = AudioRolloffMode.Linear;
      audioPool.Add(source);
      
      return source;
  }

}
