using System.Collections.Generic;
using LoveDance.Client.Data.Handbook;

namespace LoveDance.Client.Logic.Handbook
{
	/// <summary>
	/// 图鉴模块本身提供给其他模块的接口
	/// </summary>
	public interface IHandbookSeed
	{
	    /// <summary>
	    /// 获取配置表中所有图鉴信息的链表
	    /// </summary>
	    List<CHandbookInfo> GetHandbookInfoList();
	}
 
}
