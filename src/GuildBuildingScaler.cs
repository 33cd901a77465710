/*
 * Scales the attached PackedSprite once at start by the current resolution ratio on both axes.
 */
using UnityEngine;

public class GuildBuildingScaler : MonoBehaviour
{
	void Start ()
	{
		PackedSprite ps = GetComponent<PackedSprite>();
		if( (bool)ps )
		{
			float v = CSUtilManager.Instance.GetResolutionRatioCurrent();
			
			ps.ReSizeForResolution( v , v , false );
		}
	}
}
