namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Player (and avatar) ID. The value indexes the avatar colour, name and image lists, so the
    /// order follows RK_GameSettings' lists; Unknown is the last entry (20).
    /// </summary>
    public enum RK_PLAYER_ID
    {
        Jack = 0,
        Sawyer,
        Jin,
        Michael,
        Ben,
        Kate,
        Claire,
        Sun,
        Alex,
        Kyra,
        Charlie,
        Daniel,
        Desmond,
        Hugo,
        Sayid,
        Juliet,
        Libby,
        Penny,
        Rose,
        Shannon,
        Unknown = 20
    }
}
