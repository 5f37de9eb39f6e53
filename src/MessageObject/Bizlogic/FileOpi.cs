namespace MessageObject.Bizlogic
{
    public class FileOpi
    {
        /// <summary>
        /// 创建目录：目录不存在时创建
        /// </summary>
        /// <param name="dirPath">目录路径</param>
        /// <param name="flag">every caller passes false; it changes nothing</param>
        public static void CreateDir(string dirPath, bool flag)
        {
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }
        }
    }
}
