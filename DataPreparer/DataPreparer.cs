/*
 * Turns display text into the byte stream sent to a panel. Both entry points first drop characters
 * outside the kept range, rewrite each colour tag as a four-character marker sequence, let
 * EffectManager turn the remaining commands into codes, and then keep only the low byte of each
 * UTF-16 character. A walk over those bytes skips effect parameters, blanks stray characters and
 * ends the stream with the <return> code. The rich-text path also builds tags from formatting and
 * prefixes speed, brightness and PwmNo commands. It replaces each graphics command with per-layer
 * bitmap records, which the bitmapToByte methods pack eight pixels to a byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Utils;

using MidApp;
using System.Drawing.Imaging;
using MyExtRichTextBox;

namespace DataPreparer
{
    public class DataPreparer
    {
        /// <summary>
        /// Text substituted for every &lt;news&gt; tag in prepareTextData; when it is null,
        /// string.Replace removes those tags instead.
        /// </summary>
        public string news;
        /// <summary>
        /// Per-bit record of which colour channels bitmapToByteVerticalTriColorFullPWM set, indexed
        /// [bit, column, row]; insertGraphicsData reallocates it for each bitmap with 8 bit slots.
        /// </summary>
        private Functions.RgbBits[, ,] debug;

        /// <summary>
        /// Converts a plain string that has no formatting. Returns false when a colour tag is
        /// malformed; otherwise it replaces the caller's list with the prepared bytes. Graphics
        /// commands are not expanded here, so they pass through the walk like any other effect.
        /// </summary>
        public bool prepareTextDataS(String s, ref List<byte> _byteListToSend)
        {
            s = Functions.convertSpecialChars(s);

            // Kullanilmayan ascii karakterleri eleme ++++++++++++++++
            for (int i = 0; i < s.Length; i++)
            {
                // Characters outside 32..127 are removed unless Functions.isSpecialChar accepts
                // their low byte; i-- rechecks the character that slid into position i.
                if (s[i] < 32 || s[i] > 127)
                {
                    if (!Functions.isSpecialChar((byte)s[i]))
                    {
                        s = s.Remove(i, 1);
                        i--;
                    }
                }
            }

            // <tag> larının içini karaktere çeviriyor
            int index = -1;
            // Each pass takes the next '<' after the previous one, searching the already rewritten
            // string; a '<' with no later '>' is left as it is.
            while ((index = s.IndexOf(@"<", index + 1)) > -1)
            {
                int leftTriangleBracket = s.IndexOf(@"<", index);
                int rightTriangleBracket = s.IndexOf(@">", leftTriangleBracket);

                if (leftTriangleBracket > -1 && rightTriangleBracket > -1)
                {
                    // The tag is taken whole with both brackets, e.g. "<hr r255 g0 b10>", so
                    // replaceTag can find and replace it verbatim.
                    string tag = s.Substring(leftTriangleBracket, (rightTriangleBracket - leftTriangleBracket) + 1);
                    if (!replaceTag(tag, ref s))
                    {
                        return false;
                    }
                }
            }

            // Colour tags are already markers at this point; the converted string is what the byte
            // walk below reads as effect codes.
            EffectManager.Instance.convertCommandToCode(ref s);

            // The ref list is cleared here and then swapped for tempDataString, so the caller's
            // variable ends up holding the new list.
            _byteListToSend.Clear();
            _byteListToSend.AddRange(Encoding.Unicode.GetBytes(s));  //Unicode

            // Encoding.Unicode writes two little-endian bytes per character, so keeping every
            // even-index byte keeps each character's low byte: 'A' gives 41 00 and 41 is kept.
            // Colour values 0..255 survive this unchanged.
            List<byte> tempDataString = new List<byte>(_byteListToSend.Count / 2);
            for (int i = 0; i < _byteListToSend.Count / 2; i++)
                tempDataString.Add(_byteListToSend[i * 2]);
            _byteListToSend = tempDataString;

            int textDataIndex = 0;
            while (textDataIndex < _byteListToSend.Count)
            {
                Effect e = EffectManager.Instance.getEffectByCode(_byteListToSend[textDataIndex]);

                // 200 and 201 are the code points of 'È' and 'É', the markers replaceTag writes;
                // the marker and its r, g, b bytes are skipped together so colour values are never
                // blanked.
                if (_byteListToSend[textDataIndex] == 200 || _byteListToSend[textDataIndex] == 201)
                {
                    textDataIndex += 4;
                }
                else if (e.code == EffectManager.Instance.getEffectByCommand("<testbyte|*>").code)
                {
                    // A <testbyte|*> code byte is removed from the stream.
                    _byteListToSend.RemoveAt(textDataIndex);
                    textDataIndex++;
                }
                else if (e.code != 0)
                {
                    // Any other effect skips its code plus its parameter bytes, e.g. two
                    // parameters advance the index by 3, so parameters are never filtered as
                    // characters.
                    textDataIndex += (e.parameterCount + 1);
                }
                else
                {
                    if (_byteListToSend[textDataIndex] < 32 || _byteListToSend[textDataIndex] > 127)
                    {
                        if (!Functions.isSpecialChar(_byteListToSend[textDataIndex]))
                        {
                            // A stray byte becomes a space; continue without advancing re-reads it
                            // as a space, which then passes the check and advances.
                            _byteListToSend[textDataIndex] = (byte)' ';
                            continue;
                        }
                    }
                    textDataIndex++;
                }
            }

            // The <return> code ends the stream.
            _byteListToSend.Add((byte)EffectManager.Instance.getEffectByCommand("<return>").code);

            return true;
        }


        /// <summary>
        /// Reads the text and formatting of the rich text box, turns formatting into tags and then
        /// follows the same pipeline as prepareTextDataS, with graphics expansion added. Returns
        /// false on a malformed colour tag or when insertGraphicsData fails. Selecting each
        /// character moves the box's selection as a side effect.
        /// </summary>
        public bool prepareTextData(MyExtRichTextBox.MyExtRichTextBox _textBox,  newcolorMode _newColorMode, ColorLayering _layeringMode, LayeringStyle _layeringStyle, ref List<byte> _byteListToSend, string brightness, string speed, int _defGridHeight, int _panelFormatHeightLimit, bool startupCommands)
        {
            Functions.LogMethod("DataPreparer");

            // Starting colours are a black background and a red foreground, so a leading run
            // already in these colours emits no colour tag.
            Color backColor = Color.Black;
            Color foreColor = Color.Red;
            string text = _textBox.Text;
            // offset is how far text has grown past the box's positions; box character i sits at i
            // + offset in text. Example: inserting "<bold>" before the first character gives
            // offset 6, so the next character is at index 7.
            int offset = 0;
            bool forceColor = false;
            bool isBold = false;

            // Biçimlendirmeyi <tag> lara çeviriyor
            for (int i = 0; i < text.Length; i++)
            {
                // Selecting one character lets SelectionType, SelectionFont and the selection
                // colours describe that single character.
                _textBox.Select(i, 1);
                bool isObject = _textBox.SelectionType == RichTextBoxSelectionTypes.Object;
                if (isObject)
                {
                    // An embedded object is replaced by its Name; one character is removed, so
                    // offset grows by Name.Length - 1.
                    text = text.Remove(i + offset, 1);
                    string objectName = _textBox.GetMyObjectByCharPosition(i).Name;
                    text = text.Insert(i + offset, objectName);
                    offset += objectName.Length - 1;
                }
                else
                {
                    // Boldness is kept as a state, so "<bold>" and "<thin>" appear only where it
                    // changes.
                    if (!isBold && _textBox.SelectionFont.Bold)
                    {
                        isBold = _textBox.SelectionFont.Bold;
                        string boldTag = "<bold>";
                        text = text.Insert(i + offset, boldTag);
                        offset += boldTag.Length;
                    }
                    else if (isBold && !_textBox.SelectionFont.Bold)
                    {
                        isBold = _textBox.SelectionFont.Bold;
                        string thinTag = "<thin>";
                        text = text.Insert(i + offset, thinTag);
                        offset += thinTag.Length;
                    }

                    if (_textBox.SelectionBackColor != backColor || forceColor)
                    {
                        backColor = _textBox.SelectionBackColor;
                        // Builds the form replaceTag parses, e.g. "<zr r0 g0 b255>" for a blue
                        // background; "hr" tags carry the foreground.
                        string backColorTag = "<zr r" + backColor.R + " g" + backColor.G + " b" + backColor.B + ">";
                        text = text.Insert(i + offset, backColorTag);
                        offset += backColorTag.Length;
                    }

                    if (_textBox.SelectionColor != foreColor || forceColor)
                    {
                        foreColor = _textBox.SelectionColor;
                        string foreColorTag = "<hr r" + foreColor.R + " g" + foreColor.G + " b" + foreColor.B + ">";
                        text = text.Insert(i + offset, foreColorTag);
                        offset += foreColorTag.Length;
                        forceColor = false;
                    }
                }
            }

            // Expanded before filtering and tag conversion, so tags inside news are processed like
            // typed ones.
            text = text.Replace("<news>", news);
            text = Functions.convertSpecialChars(text);

            // Kullanilmayan ascii karakterleri eleme
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] < 32 || text[i] > 127)
                {
                    if (!Functions.isSpecialChar((byte)text[i]))
                    {
                        text = text.Remove(i, 1);
                        i--;
                    }
                }
            }

            // <tag> larının içini karaktere çeviriyor
            int index = -1;
            while ((index = text.IndexOf(@"<", index + 1)) > -1)
            {
                int leftTriangleBracket = text.IndexOf(@"<", index);
                int rightTriangleBracket = text.IndexOf(@">", leftTriangleBracket);

                if (leftTriangleBracket > -1 && rightTriangleBracket > -1)
                {
                    string tag = text.Substring(leftTriangleBracket, (rightTriangleBracket - leftTriangleBracket) + 1);
                    if (!replaceTag(tag, ref text))
                    {
                        return false;
                    }
                }
            }

            // A speed of "5" adds no speed command.
            if (speed != "5")
            {
                text = "<h|" + speed + ">" + text;
            }

            // Each prefix goes in front of the last, giving <PwmNo|n><brightness|b><h|speed> ahead
            // of the text; with (int)_layeringMode of 4, PwmNo is 3. These tags bypass replaceTag
            // and go straight to convertCommandToCode.
            if (startupCommands)
            {
                text = "<brightness|" + brightness + ">" + text;
                text = "<PwmNo|" + ((int)_layeringMode - 1) + ">" + text;
            }

            EffectManager.Instance.convertCommandToCode(ref text);

            _byteListToSend.Clear();
            // Same low-byte reduction as in prepareTextDataS; the caller's list is replaced by
            // tempDataString.
            _byteListToSend.AddRange(Encoding.Unicode.GetBytes(text));  //Unicode

            List<byte> tempDataString = new List<byte>(_byteListToSend.Count / 2);
            for (int i = 0; i < _byteListToSend.Count / 2; i++)
                tempDataString.Add(_byteListToSend[i * 2]);
            _byteListToSend = tempDataString;

            int textDataIndex = 0;
            while (textDataIndex < _byteListToSend.Count)
            {
                Effect e = EffectManager.Instance.getEffectByCode(_byteListToSend[textDataIndex]);

                // Colour markers and their three value bytes are skipped together, as in
                // prepareTextDataS.
                if (_byteListToSend[textDataIndex] == 200 || _byteListToSend[textDataIndex] == 201)
                {
                    textDataIndex += 4;
                }
                else if (e.code == EffectManager.Instance.getEffectByCommand("<graphics|*|*>").code)
                {
                    // insertGraphicsData removes the command and its five parameter bytes, inserts
                    // the bitmap records in their place and moves textDataIndex past them, so the
                    // walk resumes at the text that followed.
                    if (!insertGraphicsData(ref _byteListToSend, ref textDataIndex, _defGridHeight, _panelFormatHeightLimit, _newColorMode, _layeringMode, e.code, _layeringStyle))
                        return false;
                }
                else if (e.code == EffectManager.Instance.getEffectByCommand("<testbyte|*>").code)
                {
                    _byteListToSend.RemoveAt(textDataIndex);
                    textDataIndex++;
                }
                else if (e.code != 0)
                {
                    textDataIndex += (e.parameterCount + 1);
                }
                else
                {
                    if (_byteListToSend[textDataIndex] < 32 || _byteListToSend[textDataIndex] > 127)
                    {
                        if (!Functions.isSpecialChar(_byteListToSend[textDataIndex]))
                        {
                            // Stray bytes become spaces and the index moves past them.
                            _byteListToSend[textDataIndex] = (byte)' ';
                            textDataIndex++;
                            continue;
                        }
                    }
                    textDataIndex++;
                }
            }

            _byteListToSend.Add((byte)EffectManager.Instance.getEffectByCommand("<return>").code);

            return true;
        }

        /// <summary>
        /// Looks for the parameter that starts with the prefix and returns true if its value is within the given range, else returns false.
        /// </summary>
        /// <param name="arr">Reference array#1st element is command of tag, rest is parameters of tag.</param>
        /// <param name="prefix">Prefix of the parameter to look for.</param>
        /// <param name="maxValue">Max value of the parameter.</param>
        /// <param name="minValue">Min value of the parameter.</param>
        /// <param name="returnValue">The parsed value of the parameter.</param>
        /// <returns></returns>
        private bool checkColorParameter(string[] arr, string prefix, int maxValue, int minValue, out int returnValue)
        {
            Functions.LogMethod("DataPreparer");
            returnValue = 0;
            for (int i = 1; i < arr.Length; i++)
            {
                if (arr[i].StartsWith(prefix))
                {
                    // The prefix is stripped inside arr itself, so the caller's array changes.
                    // Only the first element with the prefix is examined: "g300" fails the range
                    // and "gx" fails parsing, and both return false.
                    arr[i] = arr[i].Substring(prefix.Length);
                    int returnValueTmp = 0;
                    if (int.TryParse(arr[i], out returnValueTmp))
                    {
                        if (returnValueTmp > maxValue || returnValueTmp < minValue)
                        {
                            return false;
                        }
                        else
                        {
                            returnValue = returnValueTmp;
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // A missing parameter also returns false, with returnValue left at 0.
            return false;
        }

        /// <summary>
        /// Rewrites one tag in mainString. Colour tags ("hr", "zr") become four characters; any
        /// other tag is left for later steps and true is returned. Returns false only for a colour
        /// tag with more than three parameters, or with a missing, unparsable or out-of-range r, g
        /// or b.
        /// </summary>
        private bool replaceTag(string tag, ref string mainString)
        {
            Functions.LogMethod("DataPreparer");
            // Trim strips all leading and trailing angle brackets; splitting on spaces then gives
            // e.g. ["hr", "r255", "g0", "b10"].
            string str = tag.Trim(new char[] { '<', '>' });
            string[] commandArray = str.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            if (commandArray.Length > 0)
            {
                if (commandArray[0] == "hr" || commandArray[0] == "zr")
                {
                    if (commandArray.Length > 4)
                    {
                        return false;
                    }

                    int r, g, b;
                    if (    (checkColorParameter(commandArray, "r", 255, 0, out r) &&
                            (checkColorParameter(commandArray, "g", 255, 0, out g))) &&
                            (checkColorParameter(commandArray, "b", 255, 0, out b)))
                    {
                        // Marker first, then r, g and b as chars 0..255, each of which fits the
                        // single low byte kept later; r255 g0 b10 gives 'È', 255, 0, 10.
                        char[] val = new char[4];
                        if (commandArray[0] == "hr")
                            val[0] = 'È';
                        else if (commandArray[0] == "zr")
                            val[0] = 'É';
                        val[1] = (char)r;
                        val[2] = (char)g;
                        val[3] = (char)b;

                        string colorStr = new string(val);

                        // Replace swaps every identical occurrence of the tag in one step.
                        mainString = mainString.Replace(tag, colorStr);

                        return true;
                    }

                    return false;
                }
            }

            return true;

        }

        /// <summary>
        /// Expands the graphics command at index into bitmap records. It expects the code followed
        /// by a four-byte id and a direction byte. After alerting the user, it returns false when a
        /// bitmap is wider than 255 pixels or cannot be loaded or converted.
        /// </summary>
        private bool insertGraphicsData(ref List<byte> _byteListToSend, ref int index, int defGridHeight, int _panelFormatHeightLimit, newcolorMode _newColorMode, ColorLayering _layeringMode, int code, LayeringStyle _layeringStyle)
        {
            Functions.LogMethod("DataPreparer");
            // Number of panel-height blocks stacked in the grid, at least 1; e.g. 32 / 16 gives 2.
            int _blockRowNum = defGridHeight / _panelFormatHeightLimit;

            if (_blockRowNum == 0)
                _blockRowNum = 1;

            // BitConverter.ToInt32 combines the four id bytes in the platform's byte order; the
            // result is matched against the tempDic values.
            byte[] b = new byte[4] { _byteListToSend[index + 1], _byteListToSend[index + 2], _byteListToSend[index + 3], _byteListToSend[index + 4] };
            int command = BitConverter.ToInt32(b, 0);
            int direction = _byteListToSend[index + 5];
            // Direction 0 switches to single layering for this command, which changes how many
            // records the layer loop writes.
            if (direction == 0)
                _layeringMode = ColorLayering.single;

            // Six removals take out the code, the four id bytes and the direction byte, leaving
            // index at the text that followed.
            _byteListToSend.RemoveAt(index);
            _byteListToSend.RemoveAt(index);
            _byteListToSend.RemoveAt(index);
            _byteListToSend.RemoveAt(index);
            _byteListToSend.RemoveAt(index);
            _byteListToSend.RemoveAt(index);

            Bitmap bitmap = null;
            Functions.LogMethod("AnimatorApp");

            // Every tempDic entry with a matching value is loaded and inserted in turn.
            foreach (KeyValuePair<string, int> kvp in EffectManager.Instance.tempDic)
            {
                if (kvp.Value != command)
                    continue;

                try
                {
                    // Keys containing "_F_" name one frame of an animated image, e.g. "clip_F_3"
                    // loads "clip" and selects frame 3. The frame is copied into a new Bitmap
                    // before the animated source is disposed.
                    if (kvp.Key.IndexOf("_F_") > -1)
                    {
                        int frameSplitIndex = kvp.Key.IndexOf("_F_");
                        string name = kvp.Key.Substring(0, frameSplitIndex);
                        int frameIndex = int.Parse(kvp.Key.Substring(frameSplitIndex + 3));
                        Bitmap animatedBitmap = AnimPaths.loadBitmapFromTemp(name);
                        FrameDimension dimension = new FrameDimension(animatedBitmap.FrameDimensionsList[0]);
                        animatedBitmap.SelectActiveFrame(dimension, frameIndex);
                        bitmap = new Bitmap(animatedBitmap);
                        animatedBitmap.Dispose();
                    }
                    else
                    {
                        bitmap = AnimPaths.loadBitmapFromTemp(kvp.Key);
                    }

                    // The width is sent as one byte, hence the 255-column limit checked next.
                    byte cCol = (byte)bitmap.Width;
                    if (bitmap.Width > 255)
                    {
                        Functions.showUserAlert("Resim Boyutu 255 sütun dan fazla: " + bitmap.Width + " * " + _blockRowNum);
                        return false;
                    }

                    //PWM Test
                    debug = new Functions.RgbBits[8, bitmap.Width, bitmap.Height];
                    // Writes (int)_layeringMode - 1 records. Each has its own header of code,
                    // width and direction followed by pixel data inserted at index, which advances
                    // so records stay in order.
                    for (int layerNo = 1; layerNo < (int)_layeringMode; layerNo++)
                    {
                        _byteListToSend.Insert(index, (byte)code);
                        index++;
                        _byteListToSend.Insert(index, cCol);
                        index++;
                        _byteListToSend.Insert(index, (byte)direction);
                        index++;

                        // e.g. (int)_layeringMode of 4 gives 2^5 = 32.
                        int latchValue = (int)Math.Pow(2, 8 - ((int)_layeringMode - 1));
                        switch (_newColorMode)
                        {
                            case newcolorMode.newclr_On:
                                break;

                            case newcolorMode.newclr_Single:

                                // The threshold rises with each layer: with (int)_layeringMode 4,
                                // layers 1..3 use 63, 127 and 191, so brighter pixels are set in
                                // more layers.
                                bitmapToByteVerticalMonoColor(bitmap, ref index, (int)((float)layerNo * (255.0f / (int)_layeringMode)), _byteListToSend);
                                break;

                            case newcolorMode.newclr_Three:

                                if (_layeringStyle == LayeringStyle.pwm)
                                {
                                    // The bit index grows with layerNo: with (int)_layeringMode 4,
                                    // layers 1..3 use bits 5, 6 and 7, which must stay below 8 to
                                    // fit debug.
                                    bitmapToByteVerticalTriColorFullPWM(bitmap, ref index, 7 - ((int)_layeringMode - 1) + layerNo, latchValue, _blockRowNum, _byteListToSend, _panelFormatHeightLimit);
                                }
                                else if (_layeringStyle == LayeringStyle.onoff)
                                {
                                    // Uses the same per-layer thresholds as the single-colour
                                    // case.
                                    bitmapToByteVerticalTriColorDecimal(bitmap, ref index, (int)((float)layerNo * (255.0f / (int)_layeringMode)), _blockRowNum, _byteListToSend, _panelFormatHeightLimit);
                                }


                                break;

                            default:
                                break;
                        }
                    }
                }
                catch (Exception)
                {

                    // Any exception from loading or converting is reported as a picture that could
                    // not be found, and preparation stops.
                    Functions.showUserAlert("Gönderilecek resim bulunamadı: " + kvp.Key);
                    return false;
                }
                finally
                {
                    // The bitmap is disposed after each entry, whether or not it succeeded.
                    if (bitmap != null)
                        bitmap.Dispose();
                }
            }
            return true;
        }

        /// <summary>
        /// Packs one bit per channel per pixel, set when the channel exceeds esik. It walks each
        /// block of panel rows across all columns, top to bottom within each column, and inserts R,
        /// G and B bytes after every eighth pixel. The bitmap must be at least _blockRowNum *
        /// _panelFormatHeightLimit rows tall.
        /// </summary>
        private void bitmapToByteVerticalTriColorDecimal(Bitmap b, ref int indexInByteList, int esik, int _blockRowNum, List<byte> _byteListToSend, int _panelFormatHeightLimit)
        {
            Functions.LogMethod("DataPreparer");
            byte val1 = 0x00, val2 = 0x00, val3 = 0x00;
            int count = 0, _panelFormatHeight = _panelFormatHeightLimit;

            for (int yg = 0; yg < _blockRowNum; yg++)
            {
                for (int i = 0; i < b.Width; i++)
                {
                    for (int j = yg * _panelFormatHeight; j < _panelFormatHeight + yg * _panelFormatHeight; j++)
                    {
                        count++;

                        if (b.GetPixel(i, j).R > esik)
                        {
                            // The bit position comes from the pixel count: count 1 gives bit 7 and
                            // count 8 gives bit 0, so the first pixel of each group is the most
                            // significant bit.
                            int tmp = (8 - (count % 8)) % 8;
                            val1 += (byte)(1 << tmp);
                        }
                        if (b.GetPixel(i, j).G > esik)
                        {
                            int tmp = (8 - (count % 8)) % 8;
                            val2 += (byte)(1 << tmp);
                        }
                        if (b.GetPixel(i, j).B > esik)
                        {
                            int tmp = (8 - (count % 8)) % 8;
                            val3 += (byte)(1 << tmp);
                        }

                        // Bytes are inserted only when a group of eight completes; with a panel
                        // height of 16, each column of a block yields two R, G, B triples.
                        if ((count % 8) == 0)
                        {
                            _byteListToSend.Insert(indexInByteList++, val1);
                            _byteListToSend.Insert(indexInByteList++, val2);
                            _byteListToSend.Insert(indexInByteList++, val3);
                            val1 = 0x00;
                            val2 = 0x00;
                            val3 = 0x00;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Works like bitmapToByteVerticalTriColorDecimal, but a channel bit is set when
        /// Functions.GetBits returns 1 for its value at layerNo. The walk takes each column through
        /// all blocks before moving to the next column, and each set bit is also recorded in debug.
        /// </summary>
        private void bitmapToByteVerticalTriColorFullPWM(Bitmap b, ref int indexInByteList, int layerNo, int EsikAraligi, int _blockRowNum, List<byte> _byteListToSend, int _panelFormatHeightLimit)
        {
            Functions.LogMethod("DataPreparer");
            byte val1 = 0x00, val2 = 0x00, val3 = 0x00;
            int count = 0, _panelFormatHeight = _panelFormatHeightLimit;

            // resimdeki her sütun için
            for (int i = 0; i < b.Width; i++)
            {
                // resimdeki her dikdörtgenden her bir sütun için gerekli sayida for
                for (int yg = 0; yg < _blockRowNum; yg++)
                {
                    // her dikdörtgende sütun uzunlugu kadar döngü
                    for (int j = yg * _panelFormatHeight; j < _panelFormatHeight + yg * _panelFormatHeight; j++)
                    {
                        count++;

                        // Each visited pixel gets a fresh RgbBits entry in debug for this bit
                        // index.
                        debug[layerNo, i, j] = new Functions.RgbBits();

                        //kirmizi
                        if (Functions.GetBits(b.GetPixel(i, j).R, layerNo, 1) == 1)
                        {
                            debug[layerNo, i, j].r = true;
                            int tmp = (8 - (count % 8)) % 8;
                            val1 += (byte)(1 << tmp);
                        }
                        //yesil
                        if (Functions.GetBits(b.GetPixel(i, j).G, layerNo, 1) == 1)
                        {
                            debug[layerNo, i, j].g = true;

                            int tmp = (8 - (count % 8)) % 8;
                            val2 += (byte)(1 << tmp);
                        }
                        //mavi
                        if (Functions.GetBits(b.GetPixel(i, j).B, layerNo, 1) == 1)
                        {
                            debug[layerNo, i, j].b = true;
                            int tmp = (8 - (count % 8)) % 8;
                            val3 += (byte)(1 << tmp);
                        }

                        if ((count % 8) == 0)
                        {
                            _byteListToSend.Insert(indexInByteList++, val1);
                            _byteListToSend.Insert(indexInByteList++, val2);
                            _byteListToSend.Insert(indexInByteList++, val3);
                            val1 = 0x00;
                            val2 = 0x00;
                            val3 = 0x00;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Packs the red channel only, one bit per pixel above esik. It walks each column over the
        /// full bitmap height and inserts a byte after every eighth pixel; green and blue are
        /// ignored.
        /// </summary>
        private void bitmapToByteVerticalMonoColor(Bitmap b, ref int indexInByteList, int esik, List<byte> _byteListToSend)
        {
            Functions.LogMethod("DataPreparer");
            byte val = 0x00;
            int count = 0;

            for (int i = 0; i < b.Width; i++)
            {
                for (int j = 0; j < b.Height; j++)
                {
                    count++;

                    // Same bit order as the colour packers: the first pixel of each eight is bit
                    // 7.
                    if (b.GetPixel(i, j).R > esik)
                    {
                        int tmp = (8 - (count % 8)) % 8;
                        val += (byte)(1 << tmp);
                    }

                    if ((count % 8) == 0)
                    {
                        _byteListToSend.Insert(indexInByteList++, val);
                        val = 0x00;
                    }
                }
            }
        }
    }
}
