namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Child indexes of the lobby player row prefab (RK_MatchMaking): each child carries the
    /// named part: images at 0-2, texts at 3-4.
    /// </summary>
    public enum RK_MatchMakingPlayerMembers
    {
        BackImage = 0,
        FrontImage,
        ImageIcon,
        PlayerLabel,
        Description
    }
}
