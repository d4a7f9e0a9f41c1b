namespace obritia.Game
{
    /// <summary>
    /// The values come from declaration order, so inserting a new one shifts every later value.
    /// </summary>
    public enum RoomType
    {
        Normal, //완전전투
        Defence, //경비
        DeathMatch,  //생존
		TimeAttack_Single, //타임어택 (싱글모드)
		TimeAttack_Network, //타임어택 (네트워크모드)
		Tower,
		Boss,
    }
}
