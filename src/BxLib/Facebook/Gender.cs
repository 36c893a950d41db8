/*
 * Three gender values; Unknown is zero, so it is the default value.
 */
namespace BxLib.Facebook
{
	public enum Gender {Unknown, Male, Female};
}
