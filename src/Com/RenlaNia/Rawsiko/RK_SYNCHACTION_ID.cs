namespace Com.RenlaNia.Rawsiko
{
    /// <summary>
    /// Kind of a synch action sent between the clients of an online match (sent as int).
    /// </summary>
    public enum RK_SYNCHACTION_ID
    {
        RK_SA_UNKNOWN = 0,
        RK_SA_SYNCHGAMEMATCH,
        RK_SA_STARTGAMEMATCH,
        RK_SA_REMOVEPLAYERFROMMAP,
        RK_SA_REMOVEPLAYERBYPHOTONID,
        RK_SA_FORCENEXTTURN,
        RK_SA_NEXTPLAYER,
        RK_SA_CHOOSECONTINENT,
        RK_SA_ASSIGNPLAYERTOTERRITORY,
        RK_SA_ADDMATERIALBYTERRITORY,
        RK_SA_ADDASSETTOTERRITORY,
        RK_SA_ASSIGNMATERIALETOPLAYERONTRADEWITHCHINA,
        RK_SA_MANAGEACTION,
        RK_SA_APPLYACTION,
        RK_SA_REMOVEACTION,
        RK_SA_INCASSETTOUSE,
        RK_SA_DECASSETTOUSE,
        RK_SA_MANAGEATTACKBEFORE,
        RK_SA_MANAGEATTACKAFTER,
        RK_SA_ADDMSGTOCHAT
    }
}
