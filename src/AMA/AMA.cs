/*
 * Names the two banner placements, top and bottom.
 */
namespace AMA
{
	public enum BannerPosition { Top, Bottom }
}
