// Stand-in for Visual Studio, the host that loads the add-in. Filled by the start issue.
namespace VisualStudio
{
	internal static class Program
	{
		private static void Main(string[] args)
		{
		}
	}
}
