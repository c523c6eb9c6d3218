namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Language of the game: the index of the settings' language dropdown, kept in PlayerPrefs.
    /// </summary>
    public enum RK_LANGUAGES
    {
        English = 0
    }
}
