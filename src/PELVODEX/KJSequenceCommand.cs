/*
 * Declares an empty PELVODEX class with no members and no behaviour.
 */
namespace PELVODEX
{
	public class KJSequenceCommand
	{
	}
}
