/*
 * Animates a hover effect on a BitButton or BitAniButton. Start records the button's original rect
 * and computes a target rect from the inspector offset and scale. MoveHover tweens position and
 * size toward the target with iTween, and MoveOut tweens both from the current rect back to the
 * original. Duration and MoveType come from the SGAction base. The anchor-aware position callback
 * shifts the button while its size changes, so the point chosen by _scaleAnchor stays in place.
 * The LeanTween callbacks repeat the same logic but cancel through LeanTween.
 */
using UnityEngine;
using System.Collections;


public class SGButtonAction : SGAction
{
	/// <summary>
	/// Holds either button type through the common BitControl base, so the rect and ForceSet calls
	/// work on both.
	/// </summary>
	BitControl m_button;
	Vector2 m_targetPos;
	Vector2 m_originPos;
	Vector2 m_targetSize;
	Vector2 m_originSize;
	
	/// <summary>
	/// Added to the original top-left position to get the hover target position.
	/// </summary>
	[SerializeField]
	private Vector2 _offset = new Vector2(0, 0);
	/// <summary>
	/// Per-axis size multiplier for hover; (1.1, 1.1) makes the button 10% larger on each axis.
	/// </summary>
	[SerializeField]
	private Vector2 _scale = new Vector2(1, 1);
	/// <summary>
	/// Point of the button that stays visually fixed while the size tween runs; UpperLeft needs no
	/// correction and falls to the default case.
	/// </summary>
	[SerializeField]
	private TextAnchor _scaleAnchor = TextAnchor.MiddleCenter;

	// Use this for initialization
	void Start ()
	{
		// Tries BitButton first and falls back to BitAniButton.
		m_button = this.gameObject.GetComponent<BitButton>();
		if (m_button == null)
		{
			m_button = this.gameObject.GetComponent<BitAniButton>();
		}

		if (m_button != null)
		{
			// The original rect is captured once at Start, and MoveOut always returns to this
			// snapshot.
			m_originPos = new Vector2(m_button.Position.x, m_button.Position.y);
			m_originSize = new Vector2(m_button.Position.width, m_button.Position.height);

			m_targetPos = new Vector2(m_button.Position.x + _offset.x, m_button.Position.y + _offset.y);
			m_targetSize = new Vector2(m_button.Position.width * _scale.x, m_button.Position.height * _scale.y);

			_offset = (MainScreenController.Instance as MainScreenController).GetVector2(_offset.x, _offset.y);
		}
		else
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Why not");
			}
		}
	}

	/// <summary>
	/// Called by iTween on each update with the interpolated top-left. It offsets that point by the
	/// difference between the original size and the current size. Example with MiddleCenter:
	/// original width 100, current width 120 gives newX += (100-120)*0.5 = -10, which keeps the
	/// center in place. Lower anchors add the full height difference so the bottom edge stays put.
	/// </summary>
	private void OnUpdateForAnchorPosition(Vector2 newPos)
	{
		if(m_button == null)
		{
			// Stops every iTween on this object, so the callbacks stop firing once the button is
			// gone.
			iTween.Stop(this.gameObject);
			return;
		}

		var newX = newPos.x;
		var newY = newPos.y;
		switch(this._scaleAnchor)
		{
			case TextAnchor.LowerCenter:
				newX += (m_originSize.x - m_button.Position.width)*0.5f;
				newY += m_originSize.y - m_button.Position.height;
				break;
			case TextAnchor.LowerLeft:
				newY += m_originSize.y - m_button.Position.height;
				break;
			case TextAnchor.LowerRight:
				newX += m_originSize.x - m_button.Position.width;
				newY += m_originSize.y - m_button.Position.height;
				break;
			case TextAnchor.MiddleCenter:
				newX += (m_originSize.x - m_button.Position.width)*0.5f;
				newY += (m_originSize.y - m_button.Position.height)*0.5f;
				break;
			case TextAnchor.MiddleLeft:
				newY += (m_originSize.y - m_button.Position.height)*0.5f;
				break;
			case TextAnchor.MiddleRight:
				newX += m_originSize.x - m_button.Position.width;
				newY += (m_originSize.y - m_button.Position.height)*0.5f;
				break;
			case TextAnchor.UpperCenter:
				newX += (m_originSize.x - m_button.Position.width)*0.5f;
				break;
			case TextAnchor.UpperRight:
				newX += m_originSize.x - m_button.Position.width;
				break;
			default:
				break;
		}
		
		m_button.ForceSetXPosition(newX);
		m_button.ForceSetYPosition(newY);
	}

	/// <summary>
	/// Plain position setter used by MoveOut, with no anchor correction.
	/// </summary>
	private void OnUpdateForPosition(Vector2 newPos)
	{
		if(m_button == null)
		{
			iTween.Stop(this.gameObject);
			return;
		}
		
		m_button.ForceSetXPosition(newPos.x);
		m_button.ForceSetYPosition(newPos.y);
	}

	private void OnUpdateForSize(Vector2 newSize)
	{
		if(m_button == null)
		{
			iTween.Stop(this.gameObject);
			return;
		}
		
		m_button.ForceSetSize(newSize.x, newSize.y);
	}

	/// <summary>
	/// LeanTween counterpart of OnUpdateForAnchorPosition with identical anchor math; change both
	/// together to keep them in step.
	/// </summary>
	private void OnUpdateFun_Postion_Anchor(Vector2 vPos)
	{
		if(m_button == null)
		{
			LeanTween.cancel(this.gameObject);
			return;
		}

		float newX = vPos.x;
		float newY = vPos.y;
		switch(this._scaleAnchor)
		{
			case TextAnchor.LowerCenter:
				newX += (m_originSize.x - m_button.Position.width)*0.5f;
				newY += m_originSize.y - m_button.Position.height;
				break;
			case TextAnchor.LowerLeft:
				newY += m_originSize.y - m_button.Position.height;
				break;
			case TextAnchor.LowerRight:
				newX += m_originSize.x - m_button.Position.width;
				newY += m_originSize.y - m_button.Position.height;
				break;
			case TextAnchor.MiddleCenter:
				newX += (m_originSize.x - m_button.Position.width)*0.5f;
				newY += (m_originSize.y - m_button.Position.height)*0.5f;
				break;
			case TextAnchor.MiddleLeft:
				newY += (m_originSize.y - m_button.Position.height)*0.5f;
				break;
			case TextAnchor.MiddleRight:
				newX += m_originSize.x - m_button.Position.width;
				newY += (m_originSize.y - m_button.Position.height)*0.5f;
				break;
			case TextAnchor.UpperCenter:
				newX += (m_originSize.x - m_button.Position.width)*0.5f;
				break;
			case TextAnchor.UpperRight:
				newX += m_originSize.x - m_button.Position.width;
				break;
			default:
				break;
		}

		m_button.ForceSetXPosition(newX);
		m_button.ForceSetYPosition(newY);
	}

	private void OnUpdateFun_Postion(Vector2 vPos)
	{
		if(m_button == null)
		{
			LeanTween.cancel(this.gameObject);
			return;
		}
		
		m_button.ForceSetXPosition(vPos.x);
		m_button.ForceSetYPosition(vPos.y);
	}

	private void OnUpdateFun_Size(Vector2 vPos)
	{
		if(m_button == null)
		{
			LeanTween.cancel(this.gameObject);
			return;
		}
		
		m_button.ForceSetSize(vPos.x, vPos.y);
	}

	/// <summary>
	/// Sent as oncompleteparams by the iTween calls below, which set no oncomplete handler.
	/// </summary>
	private Vector2 m_position1;
	private Vector2 m_position2;
	private Vector2 m_CurSize;
	private Vector2 m_CurPos;

	/// <summary>
	/// Stops running tweens first so a MoveOut still in progress does not fight the new tweens.
	/// Both tweens start from the original rect, so a button caught mid MoveOut jumps back to its
	/// original rect before growing.
	/// </summary>
	public void MoveHover()
	{
		iTween.Stop(this.gameObject);

		if (m_button == null)
		{
			return;
		}

		m_position1 = Vector2.zero;
		iTween.ValueTo(this.gameObject, 
		               new Hashtable() 
		               { 
			{ "from", m_originPos }, 
			{ "to", m_targetPos }, 
			{ "time", Duration }, 
			{ "easetype", MoveType }, 
			{ "onupdate", "OnUpdateForAnchorPosition" }, 
			{ "oncompleteparams", m_position1 }
		});

		m_position2 = Vector2.zero; 
		
		iTween.ValueTo(this.gameObject, 
		               new Hashtable() 
		               { 
			{ "from", m_originSize }, 
			{ "to", m_targetSize }, 
			{ "time", Duration }, 
			{ "easetype", MoveType }, 
			{ "onupdate", "OnUpdateForSize" }, 
			{ "oncompleteparams", m_position2 }
		});
	}

	/// <summary>
	/// Starts from the button's current rect, so an interrupted hover eases back without a jump.
	/// Position uses the plain callback because the stored top-left already includes any anchor
	/// shift.
	/// </summary>
	public void MoveOut()
	{
		iTween.Stop(this.gameObject); 

		if (m_button == null)
		{
			return;
		}

		m_position1 = Vector2.zero; 
		
		m_CurPos.x = m_button.Position.x;
		m_CurPos.y = m_button.Position.y;
		iTween.ValueTo(this.gameObject, 
		               new Hashtable() 
		               { 
			{ "from", m_CurPos }, 
			{ "to", m_originPos }, 
			{ "time", Duration }, 
			{ "easetype", MoveType }, 
			{ "onupdate", "OnUpdateForPosition" }, 
			{ "oncompleteparams", m_position1 }
		}); 

		m_position2 = Vector2.zero; 
		
		m_CurSize.x = m_button.Position.width;
		m_CurSize.y = m_button.Position.height;
		iTween.ValueTo(this.gameObject, 
		               new Hashtable() 
		               { 
			{ "from", m_CurSize }, 
			{ "to", m_originSize }, 
			{ "time", Duration }, 
			{ "easetype", MoveType }, 
			{ "onupdate", "OnUpdateForSize" }, 
			{ "oncompleteparams", m_position2 }
		});
	}
}
