// Stand-in for the program's hidden string table, which is not part of this source. It decodes
// nothing and answers string.Empty for every index.
namespace DetectionTool2.Comm
{
    public static class StringLookup
    {
        public static string GetString(int index)
        {
            return string.Empty;
        }
    }
}
