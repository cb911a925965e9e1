using UnityEngine;
using System;

/// <summary>
/// An invisible touch rectangle that only reports touch-end through onTouchEnd.
/// </summary>
public class HitZone : ITouchable, IComparable
{
	public HitZone( Rect size ) {
		this.zone = size;
	}
	
	public Rect zone;
	public Action onTouchEnd;
	
	#region Interface requierements
	
	public bool highlighted{
		get {return false;}
		set {}
	}
	
	bool _hidden = false;
	public bool hidden{
		get {
			return _hidden;
		}
		set {
			_hidden = value;
		}
	}
	
	public bool allowTouchBeganWhenMovedOver {
		get {
			return false;
		}
		set {}
	}
	
	public Rect touchFrame{
		get {return zone;}
	}
	
	public Vector3 position{
		get {return Vector3.zero;}
		set {;}
	}
	
	#endregion
	
	/// <summary>
	/// Toggles rather than hides, so calling it twice shows the zone again.
	/// </summary>
	public void Hide()
	{
		hidden = !hidden;
	}
	
	/// <summary>
	/// A hidden zone never registers a hit.
	/// </summary>
	public bool hitTest( Vector2 point ) {
		return hidden == false && zone.Contains(point);
	}
	
	public void onTouchBegan( UnityEngine.Touch touch, Vector2 touchPos  ){}
	public void onTouchMoved( UnityEngine.Touch touch, Vector2 touchPos  ){}
	
	public void onTouchEnded( UnityEngine.Touch touch, Vector2 touchPos, bool touchWasInsideTouchFrame  ) {
		if ( onTouchEnd != null ) {
			onTouchEnd();
		}
	}
	
	// This is a delegate function of the IComparable interface so that HitZones can be
	// sorted by itemDepth. We just put them in front of most of the other kind of touchable
	// Sprites.
	public int CompareTo(object o) { return 1; }
}
