/*
 * Holds user and role details for the platform SDK and serialises them to JSON. GetMapJson maps
 * the user fields to lowercase keys, and ToString puts that map under "user" and the role maps
 * under "role" before MiniJSON encodes the result.
 */
using System.Collections;
using System.Collections.Generic;

public class PUserInfo : PParamInfo
{
	public string UserName   = string.Empty;
	public string AccountID  = string.Empty;
	public string PID        = string.Empty;
	public string PUID       = string.Empty;
	public string ServerID   = string.Empty;
	public string ServerName = string.Empty;
	public string MainRoleInfo = string.Empty;
	
	public string RoleId    = string.Empty;
	public string RoleName  = string.Empty;
	public string RoleLevel = string.Empty;
	public string PaymentString = string.Empty;
	public string Money			= string.Empty;
	public string Group         = string.Empty;
	public string VipLevel      = string.Empty;
	
	public List<PRoleInfo> RoleInfoList = new List<PRoleInfo>();
	
	public PUserInfo(){}

	/// <summary>
	/// Thirteen fields go in under fixed keys; MainRoleInfo and RoleInfoList are left out, the list
	/// being added by ToString.
	/// </summary>
	public override Dictionary<string, string> GetMapJson()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("accountid", AccountID);
		dict.Add("username",  UserName);
		dict.Add("pid",       PID);
		dict.Add("puid",      PUID);
		dict.Add("serverid",  ServerID);
		dict.Add("servername",ServerName);
		dict.Add("roleid",    RoleId);
		dict.Add("rolename",  RoleName);
		dict.Add("rolelevel", RoleLevel);
		dict.Add("paymentstring", PaymentString);
		dict.Add("money", Money);
		dict.Add("group", Group);
		dict.Add("viplevel", VipLevel);
		return dict;
	}

	/// <summary>
	/// Each PRoleInfo becomes one map in the "role" list, in list order; an empty RoleInfoList
	/// still yields an empty "role" list.
	/// </summary>
	public override string ToString()
	{
		Hashtable dic = new Hashtable();
		ArrayList arrayList = new ArrayList();
		for(int i = 0; i < RoleInfoList.Count; i++)
		{
			PRoleInfo roleInfo = RoleInfoList[i];
			arrayList.Add(roleInfo.GetMapJson());
		}
		dic.Add("user", GetMapJson());
		dic.Add("role", arrayList);
		return MiniJSON.jsonEncode(dic);
	}
}


public class PRoleInfo : PParamInfo
{
	public string RoleID = string.Empty;
	public string RoleName = string.Empty;
	public string RoleLevel = string.Empty;
	
	public PRoleInfo(){}

	/// <summary>
	/// Uses the same role keys as the user map, so a role entry matches the role part of "user".
	/// </summary>
	public override Dictionary<string, string> GetMapJson()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("roleid", RoleID);
		dict.Add("rolename", RoleName);
		dict.Add("rolelevel", RoleLevel);
		return dict;
	}
}
