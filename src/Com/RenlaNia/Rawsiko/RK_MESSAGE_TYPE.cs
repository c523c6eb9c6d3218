namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Kind of a message shown by RK_MessageManager.
    /// </summary>
    public enum RK_MESSAGE_TYPE
    {
        Info = 0,
        Warning,
        Error
    }
}
