/*
 * Defines the packet layout used on the socket. A CmdBuffer is an 8-byte CmdHead followed by a
 * payload written at a fixed width. The head is a 4-byte CmdInfo (data size word, check byte,
 * version byte) followed by a 4-byte CmdCommand (main and sub command words). ToArray serializes
 * each nested struct on its own and copies its bytes into the parent at that struct's fixed Size.
 * Init reads the fields in the same order.
 */
using ELTEVIK.NET;
using System;
using UnityEngine;

//基础头
class StructCommon
{
	public const int SOCKET_VER = 0x41;						//Socket 版本
	public const int SOCKET_BUFFER = 1024*5;				//Socket 缓冲
	/// <summary>
	/// 1024*5-66 = 5054 bytes of payload.
	/// </summary>
	public const int SOCKET_PACKAGE = 1024*5-66;			//Socket 大小
}
public class CmdBuffer : StructBase
{
	public CmdHead head = new CmdHead();
	public Byte[] cbBuffer;

	public static int Size
	{
		get
		{
			// 8 + 5054 = 5062, the length of every serialized CmdBuffer.
			return CmdHead.Size + StructCommon.SOCKET_PACKAGE;
		}
	}

    public override byte[] ToArray()
	{
		WriteBytes(head.ToArray(), CmdHead.Size);
        // cbBuffer is padded or truncated to 5054 bytes, and a null cbBuffer throws. A second
        // ToArray call on the same object appends to the same output stream again.
        WriteBytes(cbBuffer, StructCommon.SOCKET_PACKAGE);
        return base.ToArray();
	}

	/// <summary>
	/// 反序列化
	/// </summary>
	/// <param name="data"></param>
	public override void Init(byte[] data)
	{
		base.Init(data);
        head.Init(ReadBytes(CmdHead.Size));
        // The payload takes every byte after the head, so a 20-byte packet gives a 12-byte
        // cbBuffer. Data shorter than 8 bytes gives a negative array size, which throws.
        cbBuffer = ReadBytes(data.Length - CmdHead.Size);
    }
}

public class CmdHead : StructBase 
{
	public static int Size
	{
		get
		{
			// 4 + 4 = 8 bytes.
			return CmdInfo.Size + CmdCommand.Size;
		}
	}

	public CmdInfo cmdInfo = new CmdInfo();
	public CmdCommand cmdCommand = new CmdCommand();
	public override byte[] ToArray()
	{
		WriteBytes(cmdInfo.ToArray(), CmdInfo.Size);
		WriteBytes(cmdCommand.ToArray(), CmdCommand.Size);
		return base.ToArray();
	}
	public override void Init(byte[] data)
	{
		base.Init(data);
		cmdInfo.Init(ReadBytes(CmdInfo.Size));
		cmdCommand.Init(ReadBytes(CmdCommand.Size));
	}
}
//协议信息
public class CmdInfo:StructBase
{
	public CmdInfo()
	{

	}

	public static int Size
	{
		get
		{
			return 4;
		}
	}
    public ushort wDataSize=0;                    //加密码后数据大小
    public byte cbCheckCode=0;                    //加密效验码
	public byte cbMessageVer=0;				//消息版本
	public override byte[] ToArray()
	{
		WriteWord(wDataSize);
		WriteByte(cbCheckCode);
		WriteByte(cbMessageVer);
		return base.ToArray();
	}
	public override void Init(byte[] data)
	{
		base.Init(data);
		wDataSize = ReadWord();
		cbCheckCode = ReadByte();
		cbMessageVer = ReadByte();
	}
}
//协议命令
public class CmdCommand:StructBase
{
	public CmdCommand()
	{

	}

	public static int Size
	{
		get
		{
			return 4;
		}
	}
	public ushort wMainCmdID=0;				//主命令码
	public ushort wSubCmdID = 0;				//子命令码
	public override byte[] ToArray()
	{
		WriteWord(wMainCmdID);
		WriteWord(wSubCmdID);
		return base.ToArray();
	}
	public override void Init(byte[] data)
	{
		base.Init(data);
		wMainCmdID = ReadWord();
		wSubCmdID = ReadWord();
	}
}
