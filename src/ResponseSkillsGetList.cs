/*
 * Static Loaded flag, user record and skill list, all shared process-wide; instances carry no
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResponseSkillsGetList
{
	public static bool Loaded = false;

	
	public static DB_t_users TUser = null;
	public static List<DB_t_user_skills> SkillArray = null;
	
	public ResponseSkillsGetList()
	{
		
	}
}
