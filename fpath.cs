/*
 * Pairs a path string with a read-only flag, with no behavior of its own.
 */
namespace OneTouchPhoto
{
	public class fpath
	{
		public bool bReadOnly;
		public string strPath;
	}
}
