/*
 * Polls for a contactless card reader through the WinSCard (PC/SC) API and shows the reader's
 * name, firmware text and serial number, plus the present card's ATR, type and identifiers, on a
 * Windows Forms window. A designer-enabled Forms timer drives it all: each tick opens a
 * resource-manager context, CheckCCIDReader picks a connected reader whose name fits the supported
 * list, and GetInformation queries that reader and card and hands the results to displayUpdate.
 * Reader details are read once per detection, guarded by ReaderInforGet, which the tick resets
 * when the reader disappears. Card data comes from one of two paths chosen by isNonPcsc: standard
 * card commands with ATR parsing, or a direct command exchange whose reply bytes are decoded at
 * fixed offsets. The tick and everything it calls run on the UI thread, as Forms timer events do,
 * so labels are set directly.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Poll
{
    /// <summary>
    /// The four card-detail panels share one area of the window. ClearCardLab hides all of them and
    /// displayUpdate's rebuild path shows only the one for the card type, so after load at most one
    /// is visible at a time.
    /// </summary>
    public class Poll : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.OpenFileDialog fileLoadDialog;
        /// <summary>
        /// Enabled in InitializeComponent with no Interval set, so it ticks at the Forms timer
        /// default from creation on, and each tick runs a full scan.
        /// </summary>
        private System.Windows.Forms.Timer ReaderScanTimer;

        /// <summary>
        /// Blanks the reader labels, which the designer fills with sample text, and hides every
        /// card panel, so nothing shows until a scan finds a reader.
        /// </summary>
        private void Init_Load(object sender, System.EventArgs e)
        {
            fwVerLab.Text      = "";
            readerNameLab.Text = "";
            snLab.Text         = "";
            ClearCardLab();
        }

        /// <summary>
        /// Stops the background poll thread if one was created and is still running when the window
        /// closes.
        /// </summary>
        private void Init_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            if (PollLoopThread != null)
            {
                if (PollLoopThread.IsAlive)
                {
                    PollLoopThread.Abort();
                }
            }
        }

        /// <summary>
        /// Runs one scan. The tick's context goes into the hContext field, which CheckCCIDReader
        /// uses to list readers and which is released at the end whatever the outcome. When no
        /// supported reader is found, the reader and card labels are blanked and both fetched-flags
        /// reset, so reader details are read again on the next detection.
        /// </summary>
        private void ReaderScanTimer_Tick(object sender, System.EventArgs e)
        {
            retcode = ModWinsCard.SCardEstablishContext(0, 0, 0, ref hContext);
            CheckCCIDReader(ref hContext);
            
            if (ReaderDetected)
            {
                GetInformation();
            }
            else
            {
                fwVerLab.Text      = "";
                readerNameLab.Text = "";
                snLab.Text         = "";
                ClearCardLab();
                ReaderInforGet = false;
                CardInforGet   = false;
            }

            retcode = ModWinsCard.SCardReleaseContext(hContext);
        }

        /// <summary>
        /// Sets ReaderDetected and ReaderName from the current reader list. Returns 1 when either
        /// list call fails, with ReaderDetected left false, and 0 otherwise even when nothing
        /// matched; the tick reads ReaderDetected rather than the return value.
        /// </summary>
        private byte CheckCCIDReader(ref nint hContext)
        {
            uint readerListLen = 0;

            ReaderDetected = false;

            // The sizing call passes the empty msNull buffer so only the required length comes
            // back in readerListLen; the second call fills a buffer of exactly that size.
            retcode = ModWinsCard.SCardListReaders(hContext, msNull, msNull, ref readerListLen);
            if (retcode != ModWinsCard.SCARD_S_SUCCESS)
            {
                return 1;
            }

            byte[] readerList = new byte[readerListLen];
            retcode = ModWinsCard.SCardListReaders(hContext, msNull, readerList, ref readerListLen);
            if (retcode != ModWinsCard.SCARD_S_SUCCESS)
            {
                return 1;
            }

            ASCIIEncoding encoding = new ASCIIEncoding();
            // The list is a multi-string: names separated by NUL characters and ended by two.
            // Splitting on the single '\0' held by new char[1] yields each name plus empty
            // trailing entries, which can never match because the length test below needs at least
            // one character.
            string[] readers = encoding.GetString(readerList).Split(new char[1]);

            for (int i = 0; i < readers.Length; i++)
            {
                for (int j = 0; j < SupportReaderList.Length; j++)
                {
                    // A reader matches when its name is exactly one character longer than a
                    // supported entry and begins with it. Example: a 16-character entry matches a
                    // 17-character name made of that entry plus any one character. If several
                    // readers match, the last one in list order wins.
                    if (readers[i].Length == SupportReaderList[j].Length + 1)
                    {
                        if (readers[i].Substring(0, SupportReaderList[j].Length) == SupportReaderList[j])
                        {
                            ReaderName     = readers[i];
                            ReaderDetected = true;
                        }
                    }
                }
            }

            return 0;
        }

        /// <summary>
        /// Empties every card value label and hides all four type panels, leaving the card area
        /// showing no card.
        /// </summary>
        private void ClearCardLab()
        {
            atrValueLab.Text       = "";
            cardTypeValueLab.Text  = "";
            typeAUidValueLab.Text  = "";
            typeAAtsValueLab.Text  = "";
            typeBUidValueLab.Text  = "";
            typeBAdValueLab.Text   = "";
            typeBPiValueLab.Text   = "";
            typeBMbliValueLab.Text = "";
            felicaIdmValueLab.Text = "";
            felicaPmmValueLab.Text = "";
            otherUidValueLab.Text  = "";

            TypeAPanel.Visible  = false;
            TypeBPanel.Visible  = false;
            FelicaPanel.Visible = false;
            OtherPanel.Visible  = false;
        }

        /// <summary>
        /// Shows a card's details; p1 is the UID and p2 to p4 carry the type's extra fields as
        /// GetInformation packs them. It takes one of two paths: a full rebuild of the card area,
        /// or a per-label update that rewrites only labels whose text differs, so a card that stays
        /// in place is not relabelled on every tick.
        /// </summary>
        private void displayUpdate(string type, string atr, string p1, string p2, string p3, string p4)
        {
            string oType = "";
            string oAtr  = "";
            string oP1   = "";
            string oP2   = "";
            string oP3   = "";
            string oP4   = "";

            oAtr = atrValueLab.Text;
            oType = cardTypeValueLab.Text;

            // A blank ATR label (the card area was cleared) also counts as a change, so the first
            // card after a clear always takes the full redraw path, even one whose type is blank.
            if (oType != type || oAtr == "")
            {
                ClearCardLab();
                atrValueLab.Text = atr;
                cardTypeValueLab.Text = type;
                // Exactly one panel is made visible. Any type other than the three named cases,
                // including a blank one, lands in default and shows the other panel with only the
                // UID.
                switch (type)
                {
                    case "ISO14443-4A":
                        typeAUidValueLab.Text = p1;
                        typeAAtsValueLab.Text = p2;
                        TypeAPanel.Visible = true;
                        break;

                    case "ISO14443-4B":
                        typeBUidValueLab.Text = p1;
                        typeBAdValueLab.Text  = p2;
                        typeBPiValueLab.Text  = p3;
                        typeBMbliValueLab.Text = p4;
                        TypeBPanel.Visible = true;
                        break;

                    case "FELICA":
                        felicaIdmValueLab.Text = p1;
                        felicaPmmValueLab.Text = p2;
                        FelicaPanel.Visible = true;
                        break;

                    default:
                        otherUidValueLab.Text = p1;
                        OtherPanel.Visible = true;
                        break;
                }
            }
            else
            {
                // Same type here, so the right panel is already visible and is left alone; each
                // label is compared with its new text and written only when they differ.
                if (oAtr != atr)
                {
                    atrValueLab.Text = atr;
                }

                if (oType != type)
                {
                    cardTypeValueLab.Text = type;
                }

                switch (type)
                {
                    case "ISO14443-4A":
                        oP1 = typeAUidValueLab.Text;
                        oP2 = typeAAtsValueLab.Text;

                        if (oP1 != p1)
                        {
                            typeAUidValueLab.Text = p1;
                        }

                        if (oP2 != p2)
                        {
                            typeAAtsValueLab.Text = p2;
                        }

                        break;

                    case "ISO14443-4B":
                        oP1 = typeBUidValueLab.Text;
                        oP2 = typeBAdValueLab.Text;
                        oP3 = typeBPiValueLab.Text;
                        oP4 = typeBMbliValueLab.Text;

                        if (oP1 != p1)
                        {
                            typeBUidValueLab.Text = p1;
                        }

                        if (oP2 != p2)
                        {
                            typeBAdValueLab.Text = p2;
                        }

                        if (oP3 != p3)
                        {
                            typeBPiValueLab.Text = p3;
                        }

                        if (oP4 != p4)
                        {
                            typeBMbliValueLab.Text = p4;
                        }

                        break;

                    case "FELICA":
                        oP1 = felicaIdmValueLab.Text;
                        oP2 = felicaPmmValueLab.Text;

                        if (oP1 != p1)
                        {
                            felicaIdmValueLab.Text = p1;
                        }

                        if (oP2 != p2)
                        {
                            felicaPmmValueLab.Text = p2;
                        }

                        break;

                    default:
                        oP1 = otherUidValueLab.Text;
                        if (oP1 != p1)
                        {
                            otherUidValueLab.Text = p1;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Queries the detected reader and any present card, then passes the results to
        /// displayUpdate. The body sits in do/while(false), so every break skips the remaining
        /// steps and jumps to the disconnect and context release after the loop; a failed PC/SC
        /// call thus ends this poll quietly and the next tick tries again. Any exception, such as a
        /// reply shorter than an offset read below, is caught and reported in a message box.
        /// </summary>
        private void GetInformation()
        {
            // Commands are kept as hex text and replies come back in ret as hex text too, two
            // characters per byte, which is how every loop below indexes them.
            string FwVerCmd    = "FF00010000";
            string ReaderSnCmd = "FF00020000";
            string PiccUidCmd  = "FFCA000000";
            string PiccAtsCmd  = "FFCA010000";
            string TransparentCmd = "FFAB00000500FFFF0003";
            string AutoPcscCmd   = "FF0000000AD4600101202311120410";
            string DirectTagCmd  = "FFC00000";

            string ret   = "";
            string cmd   = "";
            string fwver = "";
            string reSn  = "";
            string atr   = "";
            string uid   = "";
            string ats   = "";
            string type  = "";
            string abAd  = "";
            string abPi  = "";
            string abMbli = "";
            string pmm   = "";
            bool procAtr = false;
            // The poll's own context, released at its end; the tick releases the one in the field.
            nint hContext = 0;

            /* for Proximity Coupling Device */
            try
            {
                retcode = ModWinsCard.SCardEstablishContext(0, 0, 0, ref hContext);
                if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                {
                    return;
                }

                do
                {
                    // Try to find FW version and Reader PSN then quit when got found
                    if (!ReaderInforGet)
                    {
                        // Drops any connection left in hCard before reconnecting in direct mode,
                        // which reaches the reader itself without needing a card in the field.
                        ModWinsCard.SCardDisconnect(hCard, 2);
                        retcode = ModWinsCard.SCardConnect(hContext, ReaderName, ModWinsCard.SCARD_SHARE_DIRECT, 0, ref hCard, ref AProtocol);
                        if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                        {
                            break;
                        }

                        ret = "";
                        cmd = "**";
                        retcode = ModWinsCard.SendCheck(hCard, AProtocol, FwVerCmd, cmd, ref ret, true, false);
                        if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                        {
                            break;
                        }
                        // The last two bytes of the reply are left out and each earlier byte
                        // becomes one character. Example: ret "414243XXYY" holds 5 bytes, so i
                        // runs 0 to 2 and fwver becomes "ABC".
                        for (int i = 0; i < (ret.Length / 2) - 2; i++)
                        {
                            fwver += ((char)Convert.ToByte(ret.Substring(i * 2, 2), 16)).ToString();
                        }
                        // Firmware text starting with the tested six-character prefix marks that
                        // reader model, and an eighth character of '2' selects the direct-command
                        // card path; any other firmware leaves isNonPcsc unchanged. Text shorter
                        // than six, or than eight with the prefix, makes Substring throw into the
                        // catch.
                        if (fwver.Substring(0,6) == "CIR215")
                        { 
                            // non-PCSC
                            isCIR215 = true;
                            if (fwver.Substring(7,1) == "2")
                            {
                                isNonPcsc = true;
                            }
                            else
                            {
                                isNonPcsc = false;
                            }
                        }
                        else
                        {
                            // PCSC
                            isCIR215 = false;
                        }

                        ret = "";
                        cmd = "**";
                        retcode = ModWinsCard.SendCheck(hCard, AProtocol, ReaderSnCmd, cmd, ref ret, true, false);
                        if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                        {
                            break;
                        }
                        for (int i = 0; i < (ret.Length / 2) - 2; i++)
                        {
                            reSn += ((char)Convert.ToByte(ret.Substring(i * 2, 2), 16)).ToString();
                        }

                        readerNameLab.Text = ReaderName;
                        fwVerLab.Text = fwver;
                        snLab.Text = reSn;

                        ModWinsCard.SCardDisconnect(hCard, 2);
                        // Reader labels were set just above, once per detection; ReaderInforGet
                        // stays true until the tick finds the reader gone, so later polls skip
                        // this block.
                        ReaderInforGet = true;
                    }

                    /* Attempt to determine PICC true Type */
                    ModWinsCard.SCARD_READERSTATE[] ReaderState = new ModWinsCard.SCARD_READERSTATE[1];
                    // Starting from the unaware state with a zero timeout makes
                    // SCardGetStatusChange return at once with the reader's present state and the
                    // card's ATR instead of waiting for a change.
                    ReaderState[0] = new ModWinsCard.SCARD_READERSTATE();

                    ReaderState[0].RdrName = ReaderName;
                    ReaderState[0].RdrCurrState = ModWinsCard.SCARD_STATE_UNAWARE;
                    ReaderState[0].RdrEventState = 2;

                    retcode = ModWinsCard.SCardGetStatusChange(hContext, 0, ReaderState, ReaderState.Length);
                    if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                    {
                        break;
                    }

                    if ((ReaderState[0].RdrEventState & ModWinsCard.SCARD_STATE_PRESENT) == ModWinsCard.SCARD_STATE_PRESENT)
                    {
                        CardDetected = true;
                        atr = "";
                        // Each ATR byte becomes two upper-case hex digits plus a space, three
                        // characters per byte, so byte n starts at character 3n; every ATR offset
                        // below depends on this.
                        for (int i = 0; i < ReaderState[0].ATRLength; i++)
                        {
                            atr += String.Format("{0:X2}", ReaderState[0].ATRValue[i]) + " ";
                        }
                    }
                    else
                    {
                        CardDetected = false;
                        ClearCardLab();
                        break;
                    }

                    if (!isNonPcsc)
                    {
                        retcode = ModWinsCard.SCardConnect(hContext, ReaderName, 2, 3, ref hCard, ref AProtocol);
                        if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                        {
                            break;
                        }

                        /* Get UID */
                        ret = "";
                        cmd = "**";
                        retcode = ModWinsCard.SendCheck(hCard, AProtocol, PiccUidCmd, cmd, ref ret, false, false);
                        if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                        {
                            break;
                        }
                        uid = "";
                        // Each two-character slice is appended unchanged with a trailing space,
                        // since an X2 format on a string is ignored. Example: ret "04A1B2C3XXYY"
                        // gives uid "04 A1 B2 C3 ".
                        for (int i = 0; i < (ret.Length / 2) - 2; i++)
                        {
                            uid += String.Format("{0:X2}", ret.Substring(i * 2, 2)) + " ";
                        }

                        // AtrMem is 35 characters, and at three characters per byte a 12-byte ATR
                        // already gives 36, so any ATR of 12 or more bytes is compared. A matching
                        // prefix means the card is identified from the ATR bytes after it; a
                        // shorter or different ATR means asking the card for its ATS.
                        if (atr.Length > AtrMem.Length)
                        {
                            // Compare to window memory ATR
                            if (atr.Substring(0, AtrMem.Length) == AtrMem)
                            {
                                procAtr = false;
                            }
                            else
                            {
                                procAtr = true;
                            }
                        }
                        else
                        {
                            procAtr = true;
                        }

                        // Get ATS
                        if (procAtr)
                        {
                            // Proc ATS
                            ret = "";
                            cmd = "**";
                            retcode = ModWinsCard.SendCheck(hCard, AProtocol, PiccAtsCmd, cmd, ref ret, false, false);
                            if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                            {
                                break;
                            }
                            // Any ATS reply other than exactly 6A81 counts as Type A and is kept
                            // as the ATS; that one reply leads to Type B, whose fields are cut
                            // from the ATR text.
                            if (ret != "6A81")
                            {
                                type = "ISO14443-4A";
                                ats = "";
                                for (int i = 0; i < (ret.Length / 2) - 2; i++)
                                {
                                    ats += String.Format("{0:X2}", ret.Substring(i * 2, 2)) + " ";
                                }
                            }
                            else
                            {
                                type = "ISO14443-4B";

                                // Counting bytes from 0, these slices are ATR bytes 4 to 7 (11
                                // characters from 12), bytes 8 to 10 (8 characters from 24) and
                                // byte 11 (2 characters from 33); an ATR under 12 bytes throws
                                // here.
                                abAd = atr.Substring(12, 11);
                                abPi = atr.Substring(24, 8);
                                abMbli = atr.Substring(33, 2);
                            }
                        }
                        else
                        {
                            // Proc ATS by type
                            var atrStd  = atr.Substring(AtrMem.Length + 1, 2);
                            // atrStd is the byte just after the prefix (byte 12, characters 36 and
                            // 37) and atrName the next two bytes as "XX XX" (characters 39 to 43),
                            // so this path needs an ATR of at least 15 bytes.
                            var atrName = atr.Substring(AtrMem.Length + 4, 5);

                            // The byte after the prefix picks a family; within family 03 the two
                            // name bytes pick the label, and unlisted values in either step give
                            // OTHER.
                            if (atrStd == "03")
                            {
                                if (atrName == "00 01")
                                {
                                    type = "MIFARE 1K";
                                }
                                else if (atrName == "00 02")
                                {
                                    type = "MIFARE 4K";
                                }
                                else if (atrName == "00 03")
                                {
                                    type = "MIFARE Ultralight";
                                }
                                else if (atrName == "00 26")
                                {
                                    type = "MIFARE Mini";
                                }
                                else if (atrName == "00 30")
                                {
                                    type = "NFC TAG 1";
                                }
                                else
                                {
                                    type = "OTHER";
                                }
                            }
                            else if (atrStd == "11")
                            {
                                type = "FELICA";
                                // Only when this reply is longer than 4 characters and its second
                                // byte reads 01 are eight bytes taken from character 20 on, reply
                                // bytes 10 to 17, as the PMm text; otherwise pmm stays empty while
                                // the type is still set.
                                retcode = ModWinsCard.SendCheck(hCard, AProtocol, TransparentCmd, cmd, ref ret, false, false);
                                if (retcode == ModWinsCard.SCARD_S_SUCCESS)
                                {
                                    if (ret.Length > 4)
                                    {
                                        if (ret.Substring(2, 2) == "01")
                                        {
                                            for (int i = 0; i < 8; i++)
                                            {
                                                pmm += ret.Substring(20 + (i * 2), 2) + " ";
                                            }
                                        }
                                    }
                                }
                            }
                            else if (atrStd == "0B")
                            {
                                type = "ISO15693";
                            }
                            else
                            {
                                type = "OTHER";
                            }
                        }
                    }
                    else
                    { 
                        // CIR215 serial
                        retcode = ModWinsCard.SCardConnect(hContext, ReaderName, 2, 3, ref hCard, ref AProtocol);
                        if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                        {
                            break;
                        }

                        ret = "";
                        cmd = "**";
                        retcode = ModWinsCard.SendCheck(hCard, AProtocol, AutoPcscCmd, cmd, ref ret, false, false);
                        if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                        {
                            break;
                        }
                        // A reply of exactly 6103 is taken as no card: the card area is cleared
                        // and the poll ends.
                        if (ret == "6103")
                        {
                            ClearCardLab();
                            break;
                        }

                        // The reply's second byte (characters 2 and 3) is appended as the last
                        // command byte. Example: reply "6112" gives "FFC0000012".
                        var tagDataCmd = DirectTagCmd + ret.Substring(2, 2);

                        // Get Type DirectTagCmd
                        ret = "";
                        cmd = "**";
                        retcode = ModWinsCard.SendCheck(hCard, AProtocol, tagDataCmd, cmd, ref ret, false, false);
                        if (retcode != ModWinsCard.SCARD_S_SUCCESS)
                        {
                            break;
                        }

                        // Converts the hex reply into bytes so the fixed offsets below can index
                        // it; an offset past the end throws, and the outer catch reports it.
                        var arrRet = new byte[ret.Length / 2];
                        for (int i = 0;i < arrRet.Length;i++)
                        {
                            arrRet[i] = Convert.ToByte(ret.Substring(i * 2, 2), 16);
                        }

                        // Index 0 is not checked. The reply counts as valid only when it has at
                        // least 4 bytes and bytes 1 and 2 are 0x61 and 0x01; byte 3 then selects
                        // the tag type.
                        if (arrRet.Length < 4 || arrRet[1] != 0x61 || arrRet[2] != 0x01) //bad resp
                        {
                            break;
                        }

                        switch (arrRet[3])
                        {
                            case 0x10: //M1S50,M1S70
                                type = "MIFARE";

                                //Check uid
                                uid = "";
                                // arrRet[9] holds the UID length and the UID follows from index
                                // 10. Example: a length of 4 reads indexes 10 to 13.
                                for (int i = 0; i < arrRet[9]; i++)
                                {
                                    uid += String.Format("{0:X2}", arrRet[10+i]) + " ";
                                }
                                break;
                            case 0x11:
                            case 0x12:
                                type = "FELICA";

                                //Check uid, pmm
                                uid = "";
                                pmm = "";
                                // Eight UID bytes from index 8 and eight PMm bytes from index 16,
                                // so this reply needs at least 24 bytes.
                                for (int i = 0; i < 8; i++)
                                {
                                    uid += String.Format("{0:X2}", arrRet[8 + i]) + " ";
                                    pmm += String.Format("{0:X2}", arrRet[16 + i]) + " ";
                                }
                                break;
                            case 0x20:
                                type = "ISO14443-4A";

                                //Check uid and type a ats
                                uid = "";
                                ats = "";

                                // ubLen comes from index 9 and the UID follows from index 10; the
                                // ATS count is read at index 10 + ubLen and the ATS loop also
                                // starts there. Example: ubLen 4 puts the UID at 10 to 13, and
                                // both the count and the first ATS byte shown are at 14.
                                var ubLen = arrRet[9];
                                for (int i = 0; i < ubLen; i++)
                                {
                                    uid += String.Format("{0:X2}", arrRet[10 + i]) + " ";
                                }
                                for (int i = 0; i < arrRet[9+ubLen+1]; i++)
                                {
                                    ats += String.Format("{0:X2}", arrRet[10 + ubLen + i]) + " ";
                                }
                                break;

                            case 0x23:
                                type = "ISO14443-4B";

                                //Check uid, type b ats
                                uid     = "";
                                abAd    = "";
                                abPi    = "";
                                abMbli  = "";

                                // Fixed layout: bytes 7 to 10 go to the UID, 11 to 14 to the
                                // application data, 15 to 17 to the protocol info, and byte 18 to
                                // the MBLI.
                                for (int i = 0; i < 4; i++)
                                {
                                    uid += String.Format("{0:X2}", arrRet[7 + i]) + " ";
                                }
                                for (int i = 0; i < 4; i++)
                                {
                                    abAd += String.Format("{0:X2}", arrRet[11 + i]) + " ";
                                }
                                for (int i = 0; i < 3; i++)
                                {
                                    abPi += String.Format("{0:X2}", arrRet[15 + i]) + " ";
                                }

                                abMbli = String.Format("{0:X2}", arrRet[18]);
                                break;

                            case 0x04:
                                type = "NFC TAG 1";

                                //Check uid
                                uid = "";
                                // The UID is taken as four bytes at indexes 8 to 11, with no
                                // length byte read.
                                for (int i = 0; i < 4; i++)
                                {
                                    uid += String.Format("{0:X2}", arrRet[8 + i]) + " ";
                                }
                                break;

                            // Unknown type byte: type stays empty, so displayUpdate handles it in
                            // its default case with the other panel.
                            default: //unknown
                                break;
                                    
                        }
                    }
                    
                    var p1 = "";
                    var p2 = "";
                    var p3 = "";
                    var p4 = "";

                    // p1 is the UID for every type; p2 to p4 carry the type's extra fields in the
                    // order displayUpdate's panels expect and stay empty for other types.
                    p1 = uid;
                    switch (type)
                    {
                        case "ISO14443-4A":
                            p2 = ats;
                            break;

                        case "ISO14443-4B":
                            p2 = abAd;
                            p3 = abPi;
                            p4 = abMbli;
                            break;

                        case "FELICA":
                            p2 = pmm;
                            break;

                        default:
                            break;
                    }

                    displayUpdate(type, atr, p1, p2, p3, p4);
                }
                while (false);

                // Disconnect Reader
                ModWinsCard.SCardDisconnect(hCard, ModWinsCard.SCARD_LEAVE_CARD);
                // Reached after every break as well as after a full pass; leaves the card as it is
                // and releases the context this poll opened.
                ModWinsCard.SCardReleaseContext(hContext);
            }
            catch
            {
                MessageBox.Show("Command Error!!!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Zero-length buffer handed to SCardListReaders for the group list and, on the sizing
        /// call, for the output buffer.
        /// </summary>
        byte[] msNull           = new byte[0];

        /// <summary>
        /// Reader names accepted by CheckCCIDReader; each must be one character shorter than the
        /// full reader name it matches.
        /// </summary>
        string[] SupportReaderList = new string[] {
                                    "Circle CIR215 PICC ", "Circle CIR215 CL", 
                                    "Circle CIR315 Dual & 1S PICC ", "Circle CIR315 PICC ", "Circle CIR315 CL ", "Circle CIR315 DI ",
                                    "Circle CIR415 CL & 1S PICC "
                                    };

        const uint INFINITE     = 0xFFFFFFFF;

        /// <summary>
        /// Context of the current tick, opened and released by ReaderScanTimer_Tick and passed to
        /// CheckCCIDReader; GetInformation uses its own.
        /// </summary>
        nint hContext           = 0;
        /// <summary>
        /// Handle from the latest SCardConnect in GetInformation, direct to the reader or to the
        /// card, overwritten by each connect.
        /// </summary>
        nint hCard              = 0;
        /// <summary>
        /// Protocol reported by the latest connect, passed with hCard to every SendCheck.
        /// </summary>
        int AProtocol           = 0;
        int retcode             = 0;
        /// <summary>
        /// Set by CheckCCIDReader; used to connect, to ask for status and as the reader label text.
        /// </summary>
        string ReaderName       = "";
        /// <summary>
        /// ATR prefix, in the same spaced upper-case hex form as the built ATR, for cards
        /// identified from their ATR bytes instead of an ATS; its 35-character length fixes the ATR
        /// offsets in GetInformation.
        /// </summary>
        string AtrMem           = "3B 8F 80 01 80 4F 0C A0 00 00 03 06";
        
        bool ReaderDetected     = false;
        /// <summary>
        /// Set once reader details are shown; cleared by the tick when no supported reader is
        /// found, so they are fetched again when a reader returns.
        /// </summary>
        bool ReaderInforGet     = false;
        bool CardDetected       = false;
        bool CardInforGet       = false;
        bool isCIR215           = false;
        /// <summary>
        /// Chooses GetInformation's card path; written only when the firmware prefix test succeeds.
        /// </summary>
        bool isNonPcsc          = false;

        private System.Threading.Thread PollLoopThread;

        delegate void PrintOutDelegate(string Msg);
        delegate void SetProgressBarDelegate(int prec);
        delegate void SetTextCallback(string text);
        delegate void SetValueCallback(int value);
        delegate void SetEnableCallback(bool enable);

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label fwVerLab;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label readerNameLab;
        private System.Windows.Forms.Label readerConnLab;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label atrValueLab;
        private System.Windows.Forms.Label atrLab;
        private System.Windows.Forms.Panel TypeAPanel;
        private System.Windows.Forms.Label typeAUidLab;
        private System.Windows.Forms.Label typeAUidValueLab;
        private System.Windows.Forms.Label cardTypeValueLab;
        private System.Windows.Forms.Label cardTypeLab;
        private System.Windows.Forms.Label typeAAtsValueLab;
        private System.Windows.Forms.Label typeAAtsLab;
        private System.Windows.Forms.Panel TypeBPanel;
        private System.Windows.Forms.Label typeBAdValueLab;
        private System.Windows.Forms.Label typeBAdLab;
        private System.Windows.Forms.Label typeBUidValueLab;
        private System.Windows.Forms.Label typeBUidLab;
        private System.Windows.Forms.Label typeBMbliLab;
        private System.Windows.Forms.Label typeBPiValueLab;
        private System.Windows.Forms.Label typeBPiLab;
        private System.Windows.Forms.Panel FelicaPanel;
        private System.Windows.Forms.Label felicaPmmValueLab;
        private System.Windows.Forms.Label felicaPmmLab;
        private System.Windows.Forms.Label felicaIdmValueLab;
        private System.Windows.Forms.Label felicaIdmLab;
        private System.Windows.Forms.Panel OtherPanel;
        private System.Windows.Forms.Label otherUidValueLab;
        private System.Windows.Forms.Label otherUidLab;
        private System.Windows.Forms.Label typeBMbliValueLab;
        private Label snLab;
        private Label label2;

        char[] delimiter = new char[1];

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Builds the controls; the scan timer is enabled inside InitializeComponent, so polling
        /// begins with no further setup.
        /// </summary>
        public Poll()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Poll));
            this.listBox1            = new System.Windows.Forms.ListBox();
            this.button2             = new System.Windows.Forms.Button();
            this.fileLoadDialog      = new System.Windows.Forms.OpenFileDialog();
            this.ReaderScanTimer     = new System.Windows.Forms.Timer(this.components);
            this.groupBox1           = new System.Windows.Forms.GroupBox();
            this.label2              = new System.Windows.Forms.Label();
            this.snLab               = new System.Windows.Forms.Label();
            this.fwVerLab            = new System.Windows.Forms.Label();
            this.label1              = new System.Windows.Forms.Label();
            this.readerNameLab       = new System.Windows.Forms.Label();
            this.readerConnLab       = new System.Windows.Forms.Label();
            this.groupBox2           = new System.Windows.Forms.GroupBox();
            this.FelicaPanel         = new System.Windows.Forms.Panel();
            this.felicaPmmValueLab   = new System.Windows.Forms.Label();
            this.felicaPmmLab        = new System.Windows.Forms.Label();
            this.felicaIdmValueLab   = new System.Windows.Forms.Label();
            this.felicaIdmLab        = new System.Windows.Forms.Label();
            this.cardTypeValueLab    = new System.Windows.Forms.Label();
            this.cardTypeLab         = new System.Windows.Forms.Label();
            this.TypeAPanel          = new System.Windows.Forms.Panel();
            this.typeAAtsValueLab    = new System.Windows.Forms.Label();
            this.typeAAtsLab         = new System.Windows.Forms.Label();
            this.typeAUidValueLab    = new System.Windows.Forms.Label();
            this.typeAUidLab         = new System.Windows.Forms.Label();
            this.atrValueLab         = new System.Windows.Forms.Label();
            this.atrLab              = new System.Windows.Forms.Label();
            this.TypeBPanel          = new System.Windows.Forms.Panel();
            this.typeBMbliValueLab   = new System.Windows.Forms.Label();
            this.typeBMbliLab        = new System.Windows.Forms.Label();
            this.typeBPiValueLab     = new System.Windows.Forms.Label();
            this.typeBPiLab          = new System.Windows.Forms.Label();
            this.typeBAdValueLab     = new System.Windows.Forms.Label();
            this.typeBAdLab          = new System.Windows.Forms.Label();
            this.typeBUidValueLab    = new System.Windows.Forms.Label();
            this.typeBUidLab         = new System.Windows.Forms.Label();
            this.OtherPanel          = new System.Windows.Forms.Panel();
            this.otherUidValueLab    = new System.Windows.Forms.Label();
            this.otherUidLab         = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.FelicaPanel.SuspendLayout();
            this.TypeAPanel.SuspendLayout();
            this.TypeBPanel.SuspendLayout();
            this.OtherPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.Font                 = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.listBox1.ForeColor            = System.Drawing.Color.Black;
            this.listBox1.FormattingEnabled    = true;
            this.listBox1.HorizontalScrollbar  = true;
            this.listBox1.ItemHeight           = 15;
            this.listBox1.Location             = new System.Drawing.Point(24, 19);
            this.listBox1.Name                 = "listBox1";
            this.listBox1.Size                 = new System.Drawing.Size(578, 49);
            this.listBox1.TabIndex             = 2;
            // 
            // button2
            // 
            this.button2.Location              = new System.Drawing.Point(502, 84);
            this.button2.Name                  = "button2";
            this.button2.Size                  = new System.Drawing.Size(100, 25);
            this.button2.TabIndex              = 4;
            this.button2.Text                  = "Clear Log";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // fileLoadDialog
            // 
            this.fileLoadDialog.Filter         = "Text (*.txt)|*.txt|All (*.*)|*.*";
            // 
            // ReaderScanTimer
            // 
            this.ReaderScanTimer.Enabled = true;
            this.ReaderScanTimer.Tick    += new System.EventHandler(this.ReaderScanTimer_Tick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.snLab);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.fwVerLab);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.readerNameLab);
            this.groupBox1.Controls.Add(this.readerConnLab);
            this.groupBox1.Location            = new System.Drawing.Point(12, 12);
            this.groupBox1.Name                = "groupBox1";
            this.groupBox1.Size                = new System.Drawing.Size(447, 62);
            this.groupBox1.TabIndex            = 4;
            this.groupBox1.TabStop             = false;
            this.groupBox1.Text                = "Reader Information";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 13);
            this.label2.TabIndex = 8;
            this.label2.Text = "Reader SN:";
            // 
            // snLab
            // 
            this.snLab.AutoSize = true;
            this.snLab.Location = new System.Drawing.Point(112, 42);
            this.snLab.Name = "snLab";
            this.snLab.Size = new System.Drawing.Size(28, 13);
            this.snLab.TabIndex = 9;
            this.snLab.Text = "001-";
            // 
            // fwVerLab
            // 
            this.fwVerLab.AutoSize             = true;
            this.fwVerLab.Location             = new System.Drawing.Point(112, 29);
            this.fwVerLab.Name                 = "fwVerLab";
            this.fwVerLab.Size                 = new System.Drawing.Size(25, 13);
            this.fwVerLab.TabIndex             = 7;
            this.fwVerLab.Text                 = "CIR";
            // 
            // label1
            // 
            this.label1.AutoSize               = true;
            this.label1.Location               = new System.Drawing.Point(6, 29);
            this.label1.Name                   = "label1";
            this.label1.Size                   = new System.Drawing.Size(84, 13);
            this.label1.TabIndex               = 6;
            this.label1.Text                   = "Reader FW Ver:";
            // 
            // readerNameLab
            // 
            this.readerNameLab.AutoSize        = true;
            this.readerNameLab.Location        = new System.Drawing.Point(112, 16);
            this.readerNameLab.Name            = "readerNameLab";
            this.readerNameLab.Size            = new System.Drawing.Size(25, 13);
            this.readerNameLab.TabIndex        = 5;
            this.readerNameLab.Text            = "CIR";
            // 
            // readerConnLab
            // 
            this.readerConnLab.AutoSize        = true;
            this.readerConnLab.Location        = new System.Drawing.Point(6, 16);
            this.readerConnLab.Name            = "readerConnLab";
            this.readerConnLab.Size            = new System.Drawing.Size(100, 13);
            this.readerConnLab.TabIndex        = 4;
            this.readerConnLab.Text            = "Reader Connected:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.FelicaPanel);
            this.groupBox2.Controls.Add(this.cardTypeValueLab);
            this.groupBox2.Controls.Add(this.cardTypeLab);
            this.groupBox2.Controls.Add(this.TypeAPanel);
            this.groupBox2.Controls.Add(this.atrValueLab);
            this.groupBox2.Controls.Add(this.atrLab);
            this.groupBox2.Location            = new System.Drawing.Point(12, 80);
            this.groupBox2.Name                = "groupBox2";
            this.groupBox2.Size                = new System.Drawing.Size(447, 138);
            this.groupBox2.TabIndex            = 5;
            this.groupBox2.TabStop             = false;
            this.groupBox2.Text                = "Card Information";
            // 
            // FelicaPanel
            // 
            this.FelicaPanel.Controls.Add(this.felicaPmmValueLab);
            this.FelicaPanel.Controls.Add(this.felicaPmmLab);
            this.FelicaPanel.Controls.Add(this.felicaIdmValueLab);
            this.FelicaPanel.Controls.Add(this.felicaIdmLab);
            this.FelicaPanel.Location          = new System.Drawing.Point(0, 52);
            this.FelicaPanel.Name              = "FelicaPanel";
            this.FelicaPanel.Size              = new System.Drawing.Size(447, 80);
            this.FelicaPanel.TabIndex          = 6;
            // 
            // felicaPmmValueLab
            // 
            this.felicaPmmValueLab.AutoSize    = true;
            this.felicaPmmValueLab.Location    = new System.Drawing.Point(127, 23);
            this.felicaPmmValueLab.Name        = "felicaPmmValueLab";
            this.felicaPmmValueLab.Size        = new System.Drawing.Size(29, 13);
            this.felicaPmmValueLab.TabIndex    = 3;
            this.felicaPmmValueLab.Text        = "pmm";
            // 
            // felicaPmmLab
            // 
            this.felicaPmmLab.AutoSize         = true;
            this.felicaPmmLab.Location         = new System.Drawing.Point(86, 23);
            this.felicaPmmLab.Name             = "felicaPmmLab";
            this.felicaPmmLab.Size             = new System.Drawing.Size(34, 13);
            this.felicaPmmLab.TabIndex         = 2;
            this.felicaPmmLab.Text             = "PMm:";
            // 
            // felicaIdmValueLab
            // 
            this.felicaIdmValueLab.AutoSize    = true;
            this.felicaIdmValueLab.Location    = new System.Drawing.Point(127, 9);
            this.felicaIdmValueLab.Name        = "felicaIdmValueLab";
            this.felicaIdmValueLab.Size        = new System.Drawing.Size(21, 13);
            this.felicaIdmValueLab.TabIndex    = 1;
            this.felicaIdmValueLab.Text        = "uid";
            // 
            // felicaIdmLab
            // 
            this.felicaIdmLab.AutoSize         = true;
            this.felicaIdmLab.Location         = new System.Drawing.Point(92, 9);
            this.felicaIdmLab.Name             = "felicaIdmLab";
            this.felicaIdmLab.Size             = new System.Drawing.Size(29, 13);
            this.felicaIdmLab.TabIndex         = 0;
            this.felicaIdmLab.Text             = "IDm:";
            // 
            // cardTypeValueLab
            // 
            this.cardTypeValueLab.AutoSize     = true;
            this.cardTypeValueLab.Location     = new System.Drawing.Point(71, 29);
            this.cardTypeValueLab.Name         = "cardTypeValueLab";
            this.cardTypeValueLab.Size         = new System.Drawing.Size(25, 13);
            this.cardTypeValueLab.TabIndex     = 5;
            this.cardTypeValueLab.Text         = "ISO";
            // 
            // cardTypeLab
            // 
            this.cardTypeLab.AutoSize          = true;
            this.cardTypeLab.Location          = new System.Drawing.Point(6, 29);
            this.cardTypeLab.Name              = "cardTypeLab";
            this.cardTypeLab.Size              = new System.Drawing.Size(59, 13);
            this.cardTypeLab.TabIndex          = 4;
            this.cardTypeLab.Text              = "Card Type:";
            // 
            // TypeAPanel
            // 
            this.TypeAPanel.Controls.Add(this.typeAAtsValueLab);
            this.TypeAPanel.Controls.Add(this.typeAAtsLab);
            this.TypeAPanel.Controls.Add(this.typeAUidValueLab);
            this.TypeAPanel.Controls.Add(this.typeAUidLab);
            this.TypeAPanel.Location           = new System.Drawing.Point(0, 52);
            this.TypeAPanel.Name               = "TypeAPanel";
            this.TypeAPanel.Size               = new System.Drawing.Size(447, 80);
            this.TypeAPanel.TabIndex           = 2;
            // 
            // typeAAtsValueLab
            // 
            this.typeAAtsValueLab.AutoSize     = true;
            this.typeAAtsValueLab.Location     = new System.Drawing.Point(127, 24);
            this.typeAAtsValueLab.Name         = "typeAAtsValueLab";
            this.typeAAtsValueLab.Size         = new System.Drawing.Size(21, 13);
            this.typeAAtsValueLab.TabIndex     = 3;
            this.typeAAtsValueLab.Text         = "ats";
            // 
            // typeAAtsLab
            // 
            this.typeAAtsLab.AutoSize          = true;
            this.typeAAtsLab.Location          = new System.Drawing.Point(92, 24);
            this.typeAAtsLab.Name              = "typeAAtsLab";
            this.typeAAtsLab.Size              = new System.Drawing.Size(31, 13);
            this.typeAAtsLab.TabIndex          = 2;
            this.typeAAtsLab.Text              = "ATS:";
            // 
            // typeAUidValueLab
            // 
            this.typeAUidValueLab.AutoSize     = true;
            this.typeAUidValueLab.Location     = new System.Drawing.Point(127, 9);
            this.typeAUidValueLab.Name         = "typeAUidValueLab";
            this.typeAUidValueLab.Size         = new System.Drawing.Size(21, 13);
            this.typeAUidValueLab.TabIndex     = 1;
            this.typeAUidValueLab.Text         = "uid";
            // 
            // typeAUidLab
            // 
            this.typeAUidLab.AutoSize          = true;
            this.typeAUidLab.Location          = new System.Drawing.Point(92, 9);
            this.typeAUidLab.Name              = "typeAUidLab";
            this.typeAUidLab.Size              = new System.Drawing.Size(29, 13);
            this.typeAUidLab.TabIndex          = 0;
            this.typeAUidLab.Text              = "UID:";
            // 
            // atrValueLab
            // 
            this.atrValueLab.AutoSize          = true;
            this.atrValueLab.Location          = new System.Drawing.Point(71, 16);
            this.atrValueLab.Name              = "atrValueLab";
            this.atrValueLab.Size              = new System.Drawing.Size(20, 13);
            this.atrValueLab.TabIndex          = 1;
            this.atrValueLab.Text              = "3B";
            // 
            // atrLab
            // 
            this.atrLab.AutoSize               = true;
            this.atrLab.Location               = new System.Drawing.Point(33, 16);
            this.atrLab.Name                   = "atrLab";
            this.atrLab.Size                   = new System.Drawing.Size(32, 13);
            this.atrLab.TabIndex               = 0;
            this.atrLab.Text                   = "ATR:";
            // 
            // TypeBPanel
            // 
            this.TypeBPanel.Controls.Add(this.typeBMbliValueLab);
            this.TypeBPanel.Controls.Add(this.typeBMbliLab);
            this.TypeBPanel.Controls.Add(this.typeBPiValueLab);
            this.TypeBPanel.Controls.Add(this.typeBPiLab);
            this.TypeBPanel.Controls.Add(this.typeBAdValueLab);
            this.TypeBPanel.Controls.Add(this.typeBAdLab);
            this.TypeBPanel.Controls.Add(this.typeBUidValueLab);
            this.TypeBPanel.Controls.Add(this.typeBUidLab);
            this.TypeBPanel.Location           = new System.Drawing.Point(12, 132);
            this.TypeBPanel.Name               = "TypeBPanel";
            this.TypeBPanel.Size               = new System.Drawing.Size(447, 80);
            this.TypeBPanel.TabIndex           = 4;
            // 
            // typeBMbliValueLab
            // 
            this.typeBMbliValueLab.AutoSize    = true;
            this.typeBMbliValueLab.Location    = new System.Drawing.Point(127, 50);
            this.typeBMbliValueLab.Name        = "typeBMbliValueLab";
            this.typeBMbliValueLab.Size        = new System.Drawing.Size(25, 13);
            this.typeBMbliValueLab.TabIndex    = 7;
            this.typeBMbliValueLab.Text        = "mbli";
            // 
            // typeBMbliLab
            // 
            this.typeBMbliLab.AutoSize         = true;
            this.typeBMbliLab.Location         = new System.Drawing.Point(86, 50);
            this.typeBMbliLab.Name             = "typeBMbliLab";
            this.typeBMbliLab.Size             = new System.Drawing.Size(35, 13);
            this.typeBMbliLab.TabIndex         = 6;
            this.typeBMbliLab.Text             = "MBLI:";
            // 
            // typeBPiValueLab
            // 
            this.typeBPiValueLab.AutoSize      = true;
            this.typeBPiValueLab.Location      = new System.Drawing.Point(127, 37);
            this.typeBPiValueLab.Name          = "typeBPiValueLab";
            this.typeBPiValueLab.Size          = new System.Drawing.Size(16, 13);
            this.typeBPiValueLab.TabIndex      = 5;
            this.typeBPiValueLab.Text          = "Pi";
            // 
            // typeBPiLab
            // 
            this.typeBPiLab.AutoSize           = true;
            this.typeBPiLab.Location           = new System.Drawing.Point(51, 37);
            this.typeBPiLab.Name               = "typeBPiLab";
            this.typeBPiLab.Size               = new System.Drawing.Size(70, 13);
            this.typeBPiLab.TabIndex           = 4;
            this.typeBPiLab.Text               = "Protocol Info:";
            // 
            // typeBAdValueLab
            // 
            this.typeBAdValueLab.AutoSize      = true;
            this.typeBAdValueLab.Location      = new System.Drawing.Point(127, 23);
            this.typeBAdValueLab.Name          = "typeBAdValueLab";
            this.typeBAdValueLab.Size          = new System.Drawing.Size(51, 13);
            this.typeBAdValueLab.TabIndex      = 3;
            this.typeBAdValueLab.Text          = "app Data";
            // 
            // typeBAdLab
            // 
            this.typeBAdLab.AutoSize           = true;
            this.typeBAdLab.Location           = new System.Drawing.Point(33, 23);
            this.typeBAdLab.Name               = "typeBAdLab";
            this.typeBAdLab.Size               = new System.Drawing.Size(88, 13);
            this.typeBAdLab.TabIndex           = 2;
            this.typeBAdLab.Text               = "Application Data:";
            // 
            // typeBUidValueLab
            // 
            this.typeBUidValueLab.AutoSize     = true;
            this.typeBUidValueLab.Location     = new System.Drawing.Point(127, 9);
            this.typeBUidValueLab.Name         = "typeBUidValueLab";
            this.typeBUidValueLab.Size         = new System.Drawing.Size(21, 13);
            this.typeBUidValueLab.TabIndex     = 1;
            this.typeBUidValueLab.Text         = "uid";
            // 
            // typeBUidLab
            // 
            this.typeBUidLab.AutoSize          = true;
            this.typeBUidLab.Location          = new System.Drawing.Point(92, 9);
            this.typeBUidLab.Name              = "typeBUidLab";
            this.typeBUidLab.Size              = new System.Drawing.Size(29, 13);
            this.typeBUidLab.TabIndex          = 0;
            this.typeBUidLab.Text              = "UID:";
            // 
            // OtherPanel
            // 
            this.OtherPanel.Controls.Add(this.otherUidValueLab);
            this.OtherPanel.Controls.Add(this.otherUidLab);
            this.OtherPanel.Location           = new System.Drawing.Point(12, 132);
            this.OtherPanel.Name               = "OtherPanel";
            this.OtherPanel.Size               = new System.Drawing.Size(447, 80);
            this.OtherPanel.TabIndex           = 7;
            // 
            // otherUidValueLab
            // 
            this.otherUidValueLab.AutoSize     = true;
            this.otherUidValueLab.Location     = new System.Drawing.Point(127, 9);
            this.otherUidValueLab.Name         = "otherUidValueLab";
            this.otherUidValueLab.Size         = new System.Drawing.Size(21, 13);
            this.otherUidValueLab.TabIndex     = 1;
            this.otherUidValueLab.Text         = "uid";
            // 
            // otherUidLab
            // 
            this.otherUidLab.AutoSize          = true;
            this.otherUidLab.Location          = new System.Drawing.Point(92, 9);
            this.otherUidLab.Name              = "otherUidLab";
            this.otherUidLab.Size              = new System.Drawing.Size(29, 13);
            this.otherUidLab.TabIndex          = 0;
            this.otherUidLab.Text              = "UID:";
            // 
            // Poll
            // 
            this.AutoScaleMode                 = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize                    = new System.Drawing.Size(469, 227);
            this.Controls.Add(this.OtherPanel);
            this.Controls.Add(this.TypeBPanel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle               = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon                          = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox                   = false;
            this.Name                          = "Poll";
            this.Text                          = "Contoso Readers - UID Tool V107";
            this.FormClosed                    += new System.Windows.Forms.FormClosedEventHandler(this.Init_FormClosed);
            this.Load                          += new System.EventHandler(this.Init_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.FelicaPanel.ResumeLayout(false);
            this.FelicaPanel.PerformLayout();
            this.TypeAPanel.ResumeLayout(false);
            this.TypeAPanel.PerformLayout();
            this.TypeBPanel.ResumeLayout(false);
            this.TypeBPanel.PerformLayout();
            this.OtherPanel.ResumeLayout(false);
            this.OtherPanel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
