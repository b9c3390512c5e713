/** 動画広告ゾーンクラス */
public class ADCVideoZone
{
    #region フィールド

    /** ゾーンID */
    public string zoneId = string.Empty;

    /** ゾーンタイプ */
    public ADCVideoZoneType zoneType;

	#endregion

	/// <summary>
	/// Stores the given zone ID and type unchanged, with no check, so a null or empty ID is kept as
	/// passed.
	/// </summary>
	public ADCVideoZone(string newZoneId, ADCVideoZoneType newVideoZoneType)
    {
        zoneId = newZoneId;
        zoneType = newVideoZoneType;
    }
}
