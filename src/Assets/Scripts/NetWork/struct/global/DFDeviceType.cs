public class DFDeviceType{

	//设备类型
	public DFDeviceType()
	{

	}

	/// <summary>
	/// Device types are single bits, so several can be OR-ed into one mask. Unknow is 0x10, not
	/// zero.
	/// </summary>
	public static readonly uint PC = 0x00000001;                        //pc 端设备
	public static readonly uint Android = 0x00000002;                   //Android 端设备
	public static readonly uint iOS = 0x00000004;                       //iOS 端设备
	public static readonly uint WinPhone = 0x00000008;                  //wp 端设备
	public static readonly uint Unknow = 0x00000010;                    //未知设备
}
