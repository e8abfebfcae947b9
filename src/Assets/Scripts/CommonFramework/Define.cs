/*
 * Static connection and version settings. Global copies LOGIN_SERVER_HOST and LOGIN_SERVER_PORT
 * into its login and room fields, and the web service requests build their URLs on Web_server.
 */
using System;

public class Define
{
	public static ushort GameNumber = 5;//固定

	public static int		ChannelID          = 2;    //渠道ID

	public static int		ClientContral      = 503;//界面管理     

	public static string		Version			= "503"; //版本号
	public static string strVersion = "5.0.3";

	#region pelvovia
	public static readonly string LOGIN_SERVER_HOST = "hpclub.game.example";
	public static readonly int LOGIN_SERVER_PORT = 32200;
	public static readonly string Web_server = "http://api.game.example";
	public static readonly string Web_Pay = "http://api.game.example";

	public static readonly string GAME_SERVER_HOST = "hp";
	public static readonly string GAME_SERVER_HOST_TOOL = ".game.example";
	#endregion
}
