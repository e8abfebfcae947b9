/// <summary>
/// Device codes held as separate bit values 1, 2, 4, 8 and 16.
/// </summary>
class DeviceType
{
		public static readonly int PC = 1;
		public static readonly int Android = 2;
		public static readonly int iOS = 4;
		public static readonly int WinPhone = 8;
		public static readonly int Unknow = 16;
}
