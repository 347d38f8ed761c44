using System;
using System.IO;
using System.Text;

namespace Lordero.Components.ShortcutEx
{
	/// <summary>
	/// A Windows shortcut (.lnk), read and written in the Shell Link Binary File Format [MS-SHLLINK].
	/// </summary>
	public class ShellLink : IDisposable
	{
		// LinkFlags of the header. HasName << i is the flag of the i-th string of StringData.
		private const int HasLinkTargetIDList = 0x1;
		private const int HasLinkInfo = 0x2;
		private const int HasName = 0x4;
		private const int StringFlags = 0x7C;
		private const int IsUnicode = 0x80;
		private const int ForceNoLinkInfo = 0x100;
		private const int HasExpIcon = 0x4000;

		private const int IconEnvironmentDataBlock = unchecked((int)0xA0000007);

		private static readonly Guid LinkClsid = new Guid("00021401-0000-0000-C000-000000000046");

		private const int RelativePath = 1;
		private const int WorkingDir = 2;
		private const int IconLocation = 4;

		private string file = "";
		private byte[] header;
		private byte[] idList;
		private byte[] linkInfo;
		private byte[] extraData;
		// StringData in file order: NAME, RELATIVE_PATH, WORKING_DIR, ARGUMENTS, ICON_LOCATION.
		private string[] strings = { "", "", "", "", "" };
		private string target = "";
		private int iconIndex;
		private bool iconChanged;
		private IntPtr smallIcon = IntPtr.Zero;

		public ShellLink()
		{
		}

		/// <summary>
		/// The .lnk file that Save writes for a new link.
		/// </summary>
		public string ShortCutFile
		{
			set { file = value; }
		}

		/// <summary>
		/// Path of the link target. Setting it makes a new link to that path.
		/// </summary>
		public string Target
		{
			get { return target; }
			set
			{
				target = value ?? "";
				header = null;
				idList = null;
				linkInfo = null;
				extraData = null;
				strings[RelativePath] = "";
			}
		}

		public string WorkingDirectory
		{
			set { strings[WorkingDir] = value ?? ""; }
		}

		/// <summary>
		/// File of the link's own icon; "" when the link shows the icon of its target.
		/// </summary>
		public string IconPath
		{
			get { return strings[IconLocation]; }
			set
			{
				strings[IconLocation] = value ?? "";
				iconChanged = true;
			}
		}

		public int IconIndex
		{
			get { return iconIndex; }
			set
			{
				iconIndex = value;
				iconChanged = true;
			}
		}

		/// <summary>
		/// Small icon of the link's icon location, or of its target; IntPtr.Zero when there is none.
		/// </summary>
		public IntPtr SmallIconHandle
		{
			get
			{
				if (smallIcon == IntPtr.Zero)
				{
					if (strings[IconLocation].Length > 0)
					{
						IntPtr[] small = new IntPtr[1];
						FileIcon.ExtractIconEx(Environment.ExpandEnvironmentVariables(strings[IconLocation]), iconIndex, null, small, 1);
						smallIcon = small[0];
					}
					else if (target.Length > 0)
					{
						// The handle is kept here and destroyed by DisposeIconHandle.
						smallIcon = new FileIcon(target).GetIconHandle;
					}
				}
				return smallIcon;
			}
		}

		/// <summary>
		/// Reads the .lnk file; Save then writes back to it.
		/// </summary>
		public void Open(string lnkPath)
		{
			byte[] data = File.ReadAllBytes(lnkPath);
			byte[] clsid = new byte[16];
			Array.Copy(data, 4, clsid, 0, 16);
			if (BitConverter.ToInt32(data, 0) != 0x4C || new Guid(clsid) != LinkClsid)
				throw new InvalidDataException("Not a shell link: " + lnkPath);

			DisposeIconHandle();
			file = lnkPath;
			header = Slice(data, 0, 0x4C);
			int flags = BitConverter.ToInt32(data, 0x14);
			iconIndex = BitConverter.ToInt32(data, 0x38);
			iconChanged = false;
			idList = null;
			linkInfo = null;
			target = "";
			int pos = 0x4C;

			if ((flags & HasLinkTargetIDList) != 0)
			{
				idList = Slice(data, pos, 2 + BitConverter.ToUInt16(data, pos));
				pos += idList.Length;
				target = PathFromIDList(idList);
			}
			if ((flags & HasLinkInfo) != 0)
			{
				linkInfo = Slice(data, pos, BitConverter.ToInt32(data, pos));
				pos += linkInfo.Length;
				string path = PathFromLinkInfo(linkInfo);
				if (path.Length > 0)
					target = path;
			}

			Encoding encoding = (flags & IsUnicode) != 0 ? Encoding.Unicode : Encoding.Default;
			for (int i = 0; i < strings.Length; i++)
			{
				strings[i] = "";
				if ((flags & (HasName << i)) != 0)
				{
					int count = BitConverter.ToUInt16(data, pos) * ((flags & IsUnicode) != 0 ? 2 : 1);
					strings[i] = encoding.GetString(data, pos + 2, count);
					pos += 2 + count;
				}
			}
			extraData = Slice(data, pos, data.Length - pos);
		}

		/// <summary>
		/// Writes the link to the opened file, or to ShortCutFile for a new link.
		/// </summary>
		public void Save()
		{
			bool fresh = idList == null && linkInfo == null;
			byte[] head = header != null ? (byte[])header.Clone() : NewHeader();
			int flags = BitConverter.ToInt32(head, 0x14) & ~(HasLinkTargetIDList | HasLinkInfo | StringFlags);
			flags |= IsUnicode;
			if (idList != null)
				flags |= HasLinkTargetIDList;
			if (linkInfo != null || fresh)
				flags |= HasLinkInfo;
			if (fresh)
				flags &= ~ForceNoLinkInfo;
			if (iconChanged)
				flags &= ~HasExpIcon;
			for (int i = 0; i < strings.Length; i++)
			{
				if (strings[i].Length > 0)
					flags |= HasName << i;
			}
			Array.Copy(BitConverter.GetBytes(flags), 0, head, 0x14, 4);
			Array.Copy(BitConverter.GetBytes(iconIndex), 0, head, 0x38, 4);

			MemoryStream ms = new MemoryStream();
			Write(ms, head);
			if (idList != null)
				Write(ms, idList);
			if (linkInfo != null)
				Write(ms, linkInfo);
			else if (fresh)
				Write(ms, NewLinkInfo(target));
			foreach (string s in strings)
			{
				if (s.Length > 0)
				{
					Write(ms, BitConverter.GetBytes((ushort)s.Length));
					Write(ms, Encoding.Unicode.GetBytes(s));
				}
			}
			// ExtraData blocks of an opened link are kept, except the environment icon path of a
			// changed icon; then the TerminalBlock.
			int pos = 0;
			while (extraData != null && pos + 8 <= extraData.Length)
			{
				int size = BitConverter.ToInt32(extraData, pos);
				if (size < 8 || pos + size > extraData.Length)
					break;
				if (!(iconChanged && BitConverter.ToInt32(extraData, pos + 4) == IconEnvironmentDataBlock))
					ms.Write(extraData, pos, size);
				pos += size;
			}
			Write(ms, new byte[4]);
			File.WriteAllBytes(file, ms.ToArray());
		}

		/// <summary>
		/// Destroys the handle given by SmallIconHandle.
		/// </summary>
		public void DisposeIconHandle()
		{
			if (smallIcon != IntPtr.Zero)
			{
				FileIcon.DestroyIcon(smallIcon);
				smallIcon = IntPtr.Zero;
			}
		}

		public void Dispose()
		{
			DisposeIconHandle();
		}

		/// <summary>
		/// ShellLinkHeader of a new link: shown normally, no hot key.
		/// </summary>
		private static byte[] NewHeader()
		{
			byte[] head = new byte[0x4C];
			head[0] = 0x4C;
			Array.Copy(LinkClsid.ToByteArray(), 0, head, 4, 16);
			head[0x3C] = 1;
			return head;
		}

		/// <summary>
		/// LinkInfo with a VolumeID (fixed drive, no label) and the LocalBasePath of path; a path that
		/// is not ASCII is also written as LocalBasePathUnicode.
		/// </summary>
		private static byte[] NewLinkInfo(string path)
		{
			bool ascii = Encoding.UTF8.GetByteCount(path) == path.Length;
			byte[] ansi = Encoding.Default.GetBytes(path);
			int volumeId = ascii ? 0x1C : 0x24;
			int basePath = volumeId + 0x11;
			int suffix = basePath + ansi.Length + 1;
			int basePathUnicode = suffix + 1;
			int suffixUnicode = basePathUnicode + path.Length * 2 + 2;

			MemoryStream ms = new MemoryStream();
			int[] fields = ascii
				? new int[] { suffix + 1, volumeId, 1, volumeId, basePath, 0, suffix }
				: new int[] { suffixUnicode + 2, volumeId, 1, volumeId, basePath, 0, suffix, basePathUnicode, suffixUnicode };
			foreach (int field in fields)
				Write(ms, BitConverter.GetBytes(field));
			foreach (int field in new int[] { 0x11, 3, 0, 0x10 })
				Write(ms, BitConverter.GetBytes(field));
			ms.WriteByte(0);
			Write(ms, ansi);
			Write(ms, new byte[2]);
			if (!ascii)
				Write(ms, Encoding.Unicode.GetBytes(path + "\0\0"));
			return ms.ToArray();
		}

		/// <summary>
		/// LocalBasePath + CommonPathSuffix, or NetName \ CommonPathSuffix of a network link.
		/// </summary>
		private static string PathFromLinkInfo(byte[] info)
		{
			int headerSize = BitConverter.ToInt32(info, 4);
			int flags = BitConverter.ToInt32(info, 8);
			bool unicode = headerSize >= 0x24;
			string suffix = unicode && BitConverter.ToInt32(info, 0x20) != 0
				? UnicodeZ(info, BitConverter.ToInt32(info, 0x20))
				: AnsiZ(info, BitConverter.ToInt32(info, 0x18));
			if ((flags & 1) != 0)
			{
				if (unicode && BitConverter.ToInt32(info, 0x1C) != 0)
					return UnicodeZ(info, BitConverter.ToInt32(info, 0x1C)) + suffix;
				return AnsiZ(info, BitConverter.ToInt32(info, 0x10)) + suffix;
			}
			if ((flags & 2) != 0)
			{
				int network = BitConverter.ToInt32(info, 0x14);
				return AnsiZ(info, network + BitConverter.ToInt32(info, network + 8)) + "\\" + suffix;
			}
			return "";
		}

		/// <summary>
		/// File system path of an IDList that holds a drive item and file entry items (short names).
		/// </summary>
		private static string PathFromIDList(byte[] list)
		{
			string path = "";
			int pos = 2;
			while (pos + 3 <= list.Length)
			{
				int size = BitConverter.ToUInt16(list, pos);
				if (size < 3)
					break;
				int type = list[pos + 2];
				if ((type & 0x70) == 0x20)
					path = AnsiZ(list, pos + 3);
				else if ((type & 0x70) == 0x30 && path.Length > 0 && pos + 14 < list.Length)
					path = path.TrimEnd('\\') + "\\" + ((type & 0x04) != 0 ? UnicodeZ(list, pos + 14) : AnsiZ(list, pos + 14));
				pos += size;
			}
			return path;
		}

		private static string AnsiZ(byte[] data, int pos)
		{
			int end = Array.IndexOf(data, (byte)0, pos);
			return Encoding.Default.GetString(data, pos, (end < 0 ? data.Length : end) - pos);
		}

		private static string UnicodeZ(byte[] data, int pos)
		{
			int end = pos;
			while (end + 1 < data.Length && (data[end] != 0 || data[end + 1] != 0))
				end += 2;
			return Encoding.Unicode.GetString(data, pos, end - pos);
		}

		private static byte[] Slice(byte[] data, int pos, int length)
		{
			byte[] part = new byte[length];
			Array.Copy(data, pos, part, 0, length);
			return part;
		}

		private static void Write(MemoryStream ms, byte[] bytes)
		{
			ms.Write(bytes, 0, bytes.Length);
		}
	}
}
