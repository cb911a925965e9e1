// Stand-ins for the plug-ins that the game's scripts call: the 2D toolkit (tk2d sprites, sprite
// animator, toggle button, text input, text mesh) and the touch UI library (UIToolkit, ITouchable,
// UIButton). Each does only the plain work its callers need.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
    public string name;
}

/// <summary>Plays one clip at a time; every clip lasts one second, then AnimationCompleted is called.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

    tk2dSpriteAnimationClip clip;
    float left;

    public void Play(string name)
    {
        clip = new tk2dSpriteAnimationClip { name = name };
        left = 1f;
    }

    void Update()
    {
        if (clip == null) return;
        left -= Time.deltaTime;
        if (left > 1e-4f) return;
        tk2dSpriteAnimationClip ended = clip;
        clip = null;
        if (AnimationCompleted != null) AnimationCompleted(this, ended);
    }
}

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
    /// <summary>The names in the sprite's collection, set by the host.</summary>
    public string[] spriteNames = new string[0];

    public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }
}

public class tk2dUIToggleButton : MonoBehaviour
{
    public bool IsOn { get; set; }
}

public class tk2dUITextInput : MonoBehaviour
{
    public string Text { get; set; } = string.Empty;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
}

public interface ITouchable
{
    bool highlighted { get; set; }
    bool hidden { get; set; }
    bool allowTouchBeganWhenMovedOver { get; set; }
    Rect touchFrame { get; }
    Vector3 position { get; set; }
    bool hitTest(Vector2 point);
    void onTouchBegan(UnityEngine.Touch touch, Vector2 touchPos);
    void onTouchMoved(UnityEngine.Touch touch, Vector2 touchPos);
    void onTouchEnded(UnityEngine.Touch touch, Vector2 touchPos, bool touchWasInsideTouchFrame);
}

public class UIToolkit : MonoBehaviour
{
    public List<ITouchable> touchableSprites = new List<ITouchable>();
}

public class UIButton
{
}
