/*
 * Groups goods types under fixed, shared category instances for the mall. Each instance keeps the
 * array its constructor receives, and GoodsTypes returns that same array, so changing an element
 * changes the category for every user of it.
 */
using LoveDance.Client.Common;

/// <summary>
/// The goods types the mall's wider categories show.
/// </summary>
public class GoodsCategory
{
	public static readonly GoodsCategory Cloths = new GoodsCategory(GoodsType.HAIRSTYLE, GoodsType.JACKET, GoodsType.TROUSERS, GoodsType.SHOES);
	public static readonly GoodsCategory Decs = new GoodsCategory(GoodsType.BADGE, GoodsType.OTHER, GoodsType.HANDWING, GoodsType.WEDDINGRING);
	public static readonly GoodsCategory Props = new GoodsCategory(GoodsType.PROPS, GoodsType.PET_EGG, GoodsType.PET_ITEM, GoodsType.VEHICLE);
	public static readonly GoodsCategory Precious = new GoodsCategory(GoodsType.PRECIOUS);
	/// <summary>
	/// All holds every type of the four other categories once. A type added to one of them must
	/// also be added here to appear in All.
	/// </summary>
	public static readonly GoodsCategory All = new GoodsCategory(GoodsType.HAIRSTYLE, GoodsType.JACKET, GoodsType.TROUSERS,
		GoodsType.SHOES, GoodsType.PROPS, GoodsType.BADGE, GoodsType.HANDWING, GoodsType.OTHER, GoodsType.PRECIOUS,
		GoodsType.WEDDINGRING, GoodsType.PET_EGG, GoodsType.PET_ITEM, GoodsType.VEHICLE);

	private readonly GoodsType[] m_GoodsTypes;

	public GoodsCategory(params GoodsType[] goodsTypes)
	{
		m_GoodsTypes = goodsTypes;
	}

	public GoodsType[] GoodsTypes
	{
		get { return m_GoodsTypes; }
	}
}
