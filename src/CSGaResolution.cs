/**
 * @class	CSGaResolution
 * @brief	振り分けに使うフィールドを抜き取る構造
 */
public struct CSGaResolution
{
	public long	TargetID;
	public long	MetID_01;
	public long	MetID_02;
	public long	MetID_03;
	public long	MetID_04;
	public long MetID_05;
	public long MType_04;
	public long	MetID_06;
	/// <summary>
	/// Picks the field that matches the given type through a switch, so callers can read any field
	/// by a value type; for example, MATID_03 returns MetID_03 and MTYPE_04 returns MType_04.
	/// </summary>
	public long	GetValue( GaResolutionValueType type )
	{
		switch( type )
		{
			case GaResolutionValueType.TARGETID:
				return TargetID;
			case GaResolutionValueType.MATID_01:
				return MetID_01;
			case GaResolutionValueType.MATID_02:
				return MetID_02;
			case GaResolutionValueType.MATID_03:
				return MetID_03;
			case GaResolutionValueType.MATID_04:
				return MetID_04;
			case GaResolutionValueType.MATID_05:
				return MetID_05;
			case GaResolutionValueType.MTYPE_04:
				return MType_04;
			case GaResolutionValueType.MATID_06:
				return MetID_06;
			// Any type not listed here, including a value cast from outside the enum, returns 0,
			// which looks the same as a field that holds 0.
			default:
				return 0;
		}
	}
};
