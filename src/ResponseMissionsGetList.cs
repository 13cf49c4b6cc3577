/*
 * Holds static fields for shared use: a loaded flag, a user record, a mission list and a result
 * code.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResponseMissionsGetList
{
    public static bool Loaded = false;

    public static DB_t_users TUser;

    public static List<DBC_userMissions> MissionArray;

    public static int Result;
}
