/*
 * Abstract Unity component that serves as the base for every ball behaviour. Subclasses report
 * their kind through ballBehavID and may override GetPosition, ManualUpdate and InitializeFever.
 * The protected accessors resolve the Ball, GameManager and Stage singletons, and sibling
 * components, on each read instead of caching them, and state is read through the Ball singleton.
 * The class is also a protobuf-net contract: its nested enums serialize by the names and values in
 * their ProtoEnum attributes, and unknown fields are kept in the IExtensible extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;
using UnityEngine;

namespace FB {
  [Serializable]
  [ProtoContract(Name = @"BallBehaviour")]
  public abstract class BallBehaviour : MonoBehaviour,
      IExtensible,
      INotifyPropertyChanged {
    public BallBehaviour () { }

    [ProtoContract(Name = @"ID")]
    public enum ID {
      [ProtoEnum(Name = "MANUAL", Value = 0)]
      MANUAL = 0,
      [ProtoEnum(Name = "PHYSICS", Value = 1)]
      PHYSICS = 1,
      [ProtoEnum(Name = "SHOOT", Value = 2)]
      SHOOT = 2,
      [ProtoEnum(Name = "OWNED", Value = 3)]
      OWNED = 3,
      [ProtoEnum(Name = "PASS", Value = 4)]
      PASS = 4,
      [ProtoEnum(Name = "NONE", Value = 5)]
      NONE = 5, // 없음
      /// <summary>The number of behaviours above (table rows compare their ids against it).</summary>
      MAX = 6,
    }

    [ProtoContract(Name = @"Type")]
    public enum Type {
      [ProtoEnum(Name = "RANGE_SHOOT", Value = 0)]
      RANGE_SHOOT = 0,
      [ProtoEnum(Name = "DUNK", Value = 1)]
      DUNK = 1,
      [ProtoEnum(Name = "LAYUP", Value = 2)]
      LAYUP = 2,
      [ProtoEnum(Name = "JUMPBALL", Value = 3)]
      JUMPBALL = 3,
      [ProtoEnum(Name = "PASS_CHEST", Value = 4)]
      PASS_CHEST = 4,
      [ProtoEnum(Name = "PASS_BOUND", Value = 5)]
      PASS_BOUND = 5,
      [ProtoEnum(Name = "PASS_OVERHEAD", Value = 6)]
      PASS_OVERHEAD = 6,
      [ProtoEnum(Name = "PASS_ALLEYOOP", Value = 7)]
      PASS_ALLEYOOP = 7,
      [ProtoEnum(Name = "PASS_SHORT", Value = 8)]
      PASS_SHORT = 8,
      [ProtoEnum(Name = "PASS_BASEBALL", Value = 9)]
      PASS_BASEBALL = 9,
      [ProtoEnum(Name = "HIGH_SHOT", Value = 10)]
      HIGH_SHOT = 10,
      [ProtoEnum(Name = "ALLEYOOP_SHOT", Value = 11)]
      ALLEYOOP_SHOT = 11,
      [ProtoEnum(Name = "CHIPOUT", Value = 12)]
      CHIPOUT = 12,
      [ProtoEnum(Name = "FEVERCHIPOUT", Value = 13)]
      FEVERCHIPOUT = 13,
      [ProtoEnum(Name = "FeverManualThreepointshot", Value = 14)]
      FeverManualThreepointshot = 14,
      [ProtoEnum(Name = "FEVERWELCOMETOFEVERCITY", Value = 15)]
      FEVERWELCOMETOFEVERCITY = 15,
      [ProtoEnum(Name = "MIKANDRILL", Value = 16)]
      MIKANDRILL = 16,
      [ProtoEnum(Name = "NEAR_SHOT", Value = 17)]
      NEAR_SHOT = 17,
      [ProtoEnum(Name = "FADEAWAY", Value = 18)]
      FADEAWAY = 18,
      [ProtoEnum(Name = "BACKBOARD_AREA", Value = 19)]
      BACKBOARD_AREA = 19,
      [ProtoEnum(Name = "LAYUP_NEAR", Value = 20)]
      LAYUP_NEAR = 20,  // 근거리 샷
      [ProtoEnum(Name = "SHOTBLOCK", Value = 21)]
      SHOTBLOCK = 21,
      [ProtoEnum(Name = "PHANTOMSHOT", Value = 22)]
      PHANTOMSHOT = 22,
      [ProtoEnum(Name = "METEORJAM", Value = 23)]
      METEORJAM = 23,
      [ProtoEnum(Name = "NORMAL", Value = 24)]
      NORMAL = 24,
      [ProtoEnum(Name = "SHOOT", Value = 25)]
      SHOOT = 25,
    }

    [ProtoContract(Name = @"PassType")]
    public enum PassType {
      [ProtoEnum(Name = "CHEST", Value = 0)]
      CHEST = 0,
      [ProtoEnum(Name = "BOUND", Value = 1)]
      BOUND = 1,
      [ProtoEnum(Name = "OVERHEAD", Value = 2)]
      OVERHEAD = 2,
      [ProtoEnum(Name = "BACKBOUNDPASS", Value = 3)]
      BACKBOUNDPASS = 3,
      [ProtoEnum(Name = "ALLEYOOP", Value = 4)]
      ALLEYOOP = 4,
      [ProtoEnum(Name = "SHORTPASS", Value = 5)]
      SHORTPASS = 5,
      [ProtoEnum(Name = "BASEBALL", Value = 6)]
      BASEBALL = 6,
    }


    // current ball behaviour id (implement on all child behaviours)
    public abstract ID ballBehavID { get; }

    // set position using current state and time
    public virtual Vector3 GetPosition (BallState _state, float time) {
      // The base version ignores the state and time it is given and returns where the transform is
      // now.
      return this.transform.position;
    }
    protected Ball ball {
      // Looked up through Singleton on each access, so it reflects whichever Ball instance is
      // current.
      get { return Singleton<Ball>.Instance; }
    }
    protected GameManager gameManager {
      get { return Singleton<GameManager>.Instance; }
    }
    protected Transform rim {
      get { return Singleton<Stage>.Instance.rim; }
    }

    /// <summary>
    /// Nothing in this class sets or reads the flag or the dictionary; they hold fever data for
    /// subclasses that override InitializeFever.
    /// </summary>
    protected bool isFeverInitialized = false;
    protected Dictionary<CharacterBehaviour.ID, float> feverDictionary =
        new Dictionary<CharacterBehaviour.ID, float>();

    protected Rigidbody rigidbody {
      // GetComponent runs on each read, so the result is null when the GameObject has no
      // Rigidbody.
      get { return GetComponent<Rigidbody>(); }
    }
    protected Animation animation {
      get { return GetComponent<Animation> (); }
    }
    protected BallState state {
      get { return ball.state; }
    }
    protected virtual void Viberate (int intensity = 0) {
      // The intensity, 0 by default, is passed through to the platform vibration helper as given.
      NativeUtility.instance.Vibrate (intensity);
    }

    /// <summary>
    /// Empty by default; subclasses that move the ball per frame do it here with the deltaTime they
    /// are given.
    /// </summary>
    public virtual void ManualUpdate (float deltaTime) { }

    public static Type GetLayupType (bool near_dist) {
      // Passing true gives LAYUP_NEAR (20), and passing false gives LAYUP (2).
      return near_dist ? Type.LAYUP_NEAR : Type.LAYUP;
    }

    //fever
    public virtual void InitializeFever (
        CharacterBehaviour.ID characterBehaviourID, float value) { }

    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged (string propertyName) {
      // The null check stops the call from throwing when nothing has subscribed.
      if (PropertyChanged != null) {
        PropertyChanged (this, new PropertyChangedEventArgs(propertyName));
      }
    }
    IExtension IExtensible.GetExtensionObject (bool createIfMissing) {
      // protobuf-net keeps the extension in the private field through the ref parameter and
      // creates it only when createIfMissing is true.
      return Extensible.GetExtensionObject (ref extensionObject, createIfMissing);
    }
    private IExtension extensionObject;
  }
}
