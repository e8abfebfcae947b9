namespace Regedit
{
    /// <summary>
    /// 读取已安装游戏的路径 (Windows 注册表); 此机器没有注册表, 返回空
    /// </summary>
    public class Regedit
    {
        public static string getInstallPath(string name)
        {
            return string.Empty;
        }
    }
}
