using System;
using System.Runtime.InteropServices;

namespace Poll
{
    /// <summary>
    /// The PC/SC calls of winscard.dll that Poll makes, with the Windows ABI: LONG and DWORD are
    /// 32-bit, contexts and card handles are pointer-sized.
    /// </summary>
    public static class ModWinsCard
    {
        public const int SCARD_S_SUCCESS        = 0;
        public const int SCARD_SHARE_DIRECT     = 3;
        public const int SCARD_STATE_UNAWARE    = 0x00000000;
        public const int SCARD_STATE_PRESENT    = 0x00000020;
        public const int SCARD_LEAVE_CARD       = 0;

        /// <summary>
        /// SCARD_CTL_CODE(3500): FILE_DEVICE_SMARTCARD (0x31) in the high word, function 3500
        /// shifted past the two method bits. It hands a command to the reader itself.
        /// </summary>
        public const int SCARD_CTL_CODE_ESCAPE  = (0x31 << 16) | (3500 << 2);

        /// <summary>
        /// Laid out like Windows' SCARD_READERSTATEA, so the event state and ATR come back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct SCARD_READERSTATE
        {
            public string RdrName;
            public nint UserData;
            public int RdrCurrState;
            public int RdrEventState;
            public int ATRLength;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
            public byte[] ATRValue;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct SCARD_IO_REQUEST
        {
            public int dwProtocol;
            public int cbPciLength;
        }

        [DllImport("winscard.dll")]
        public static extern int SCardEstablishContext(int dwScope, nint pvReserved1, nint pvReserved2, ref nint phContext);

        [DllImport("winscard.dll")]
        public static extern int SCardReleaseContext(nint hContext);

        [DllImport("winscard.dll", EntryPoint = "SCardListReadersA")]
        public static extern int SCardListReaders(nint hContext, byte[] Groups, byte[] Readers, ref uint pcchReaders);

        [DllImport("winscard.dll", EntryPoint = "SCardConnectA", CharSet = CharSet.Ansi)]
        public static extern int SCardConnect(nint hContext, string szReaderName, int dwShareMode, int dwPrefProtocol, ref nint phCard, ref int ActiveProtocol);

        [DllImport("winscard.dll")]
        public static extern int SCardDisconnect(nint hCard, int Disposition);

        [DllImport("winscard.dll", EntryPoint = "SCardGetStatusChangeA", CharSet = CharSet.Ansi)]
        public static extern int SCardGetStatusChange(nint hContext, int TimeOut, [In, Out] SCARD_READERSTATE[] ReaderState, int ReaderCount);

        [DllImport("winscard.dll")]
        public static extern int SCardTransmit(nint hCard, ref SCARD_IO_REQUEST pioSendRequest, byte[] SendBuff, int SendBuffLen, nint pioRecvRequest, byte[] RecvBuff, ref int RecvBuffLen);

        [DllImport("winscard.dll")]
        public static extern int SCardControl(nint hCard, int dwControlCode, byte[] SendBuff, int SendBuffLen, byte[] RecvBuff, int RecvBuffLen, ref int pcbBytesReturned);

        /// <summary>
        /// Sends the hex command apdu and puts the whole reply, status word included, into ret as
        /// uppercase hex without spaces. With toReader set it goes to the reader through the escape
        /// control code, which works on a direct connection with no card; otherwise it goes to the
        /// card with the PCI of the connection's protocol. Returns the PC/SC code, so a status word
        /// other than 90 00 is no failure here. cmd and the last flag are taken as the callers pass
        /// them ("**" and false) and change nothing.
        /// </summary>
        public static int SendCheck(nint hCard, int protocol, string apdu, string cmd, ref string ret, bool toReader, bool show)
        {
            byte[] sendBuff = new byte[apdu.Length / 2];
            byte[] recvBuff = new byte[262];
            int recvLen     = recvBuff.Length;
            int retCode     = 0;

            for (int i = 0; i < sendBuff.Length; i++)
            {
                sendBuff[i] = Convert.ToByte(apdu.Substring(i * 2, 2), 16);
            }

            if (toReader)
            {
                retCode = SCardControl(hCard, SCARD_CTL_CODE_ESCAPE, sendBuff, sendBuff.Length, recvBuff, recvBuff.Length, ref recvLen);
            }
            else
            {
                SCARD_IO_REQUEST ioRequest = new SCARD_IO_REQUEST();
                ioRequest.dwProtocol  = protocol;
                ioRequest.cbPciLength = Marshal.SizeOf(typeof(SCARD_IO_REQUEST));
                retCode = SCardTransmit(hCard, ref ioRequest, sendBuff, sendBuff.Length, 0, recvBuff, ref recvLen);
            }

            if (retCode == SCARD_S_SUCCESS)
            {
                ret = BitConverter.ToString(recvBuff, 0, recvLen).Replace("-", "");
            }

            return retCode;
        }
    }
}
