/*
 * Declares two enums: a three-value gender and a one-value ad type.
 */
namespace VGL
{
	public enum Gender { Unknown, Male, Female }
	public enum AdType { Incentivised }
}
