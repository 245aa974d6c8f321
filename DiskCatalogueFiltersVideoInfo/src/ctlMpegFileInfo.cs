/*
 * Shows MPEG stream analysis results as a localized property tree; the results arrive as a
 * serialized MpegFileInfo inside a catalogue file attribute. Setting Attribute first clears the
 * four root nodes, which are loaded from resources and found by their image index. It then
 * deserializes the bytes and walks the stream list. Each stream is sent to the audio, video,
 * subtitles or info root, and per-kind helpers append leaf nodes under it. Values that come from a
 * partial scan go through AddValueNode, which sets a shared flag. Once the tree is built, that
 * flag decides whether the bottom panel is shown.
 */
namespace DiskCatalogue.Filters.VideoInfo {
    using static DiskCatalogue.Common.DisksData;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// User control that fills treeProps from a FileAttribute; the only public entry point is the
    /// constructor, which forwards its argument to the Attribute setter.
    /// </summary>
    public class ctlMpegFileInfo : UserControl {
        private IContainer components;
        private Panel pnlBottom;
        /// <summary>
        /// Localized yes/no words, loaded once per process and shared by every instance, used for
        /// all boolean leaf values.
        /// </summary>
        private static string StrNo = Loc.GetString("Bool.No");
        private static string StrYes = Loc.GetString("Bool.Yes");
        /// <summary>
        /// Shared underline font for the root nodes; it is derived from DefaultFont and created
        /// once for all instances.
        /// </summary>
        private static Font rootNodeFont = new Font(DefaultFont, FontStyle.Underline);
        /// <summary>
        /// Shared italic font that AddValueNode gives to nodes holding predicted values.
        /// </summary>
        private static Font predictedNodeFont = new Font(DefaultFont, FontStyle.Italic);
        /// <summary>
        /// Set by AddValueNode whenever a predicted node is added and reset by Clear; the Attribute
        /// setter copies it into pnlBottom.Visible once the tree is built.
        /// </summary>
        private bool hasPredictedNodes = false;
        private Label lblApproxValues;
        private ImageList imageList1;
        private TreeView treeProps;

        /// <summary>
        /// The roots already exist after InitializeComponent, because they come from resources;
        /// they are underlined before Attribute fills them so their style stays fixed across later
        /// refills.
        /// </summary>
        public ctlMpegFileInfo(FileAttribute attribute) {
            this.InitializeComponent();
            foreach (TreeNode node in this.treeProps.Nodes) {
                node.NodeFont = rootNodeFont;
            }
            this.Attribute = attribute;
        }

        /// <summary>
        /// Disposes the designer container and, through it, the image list; the static fonts are
        /// shared and are not disposed here.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Removes only the children of each root node, so the four roots and their fonts persist
        /// between refills; without this, every Attribute assignment would append to the previous
        /// content.
        /// </summary>
        private void Clear() {
            this.hasPredictedNodes = false;
            foreach (TreeNode node in this.treeProps.Nodes) {
                node.Nodes.Clear();
            }
        }

        /// <summary>
        /// Appends MPEG audio header fields, audio-only sample counters and a computed average
        /// bitrate under streamNode; streamDuration is the PTS span from AddStreamDuration and is
        /// used only when the stream has no sample duration.
        /// </summary>
        private void AddMPEGSoundInfo(MpegAudioStreamInfo streamInfo, TreeNode streamNode, TimeSpan streamDuration) {
            TimeSpan span;
            double samplesDuration = streamInfo.SamplesDuration;
            // The header fields are listed only when a decoded sample header is present; the
            // version text joins GetAudioStreamType and the layer numeral, for example "MPEG 1
            // Layer III".
            if (streamInfo.sample != null) {
                string audioStreamType = this.GetAudioStreamType(streamInfo);
                audioStreamType = audioStreamType + " Layer " + this.GetMpegLayerString(streamInfo.sample.layer);
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtVersion"), audioStreamType), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtBitrate"), streamInfo.sample.BitRate), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSamplingFrequency"), streamInfo.sample.SamplingFrequency), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtMPEGMode"), streamInfo.sample.mode), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtMPEGEmphasis"), streamInfo.sample.emphasis), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtCopyrighted"), streamInfo.sample.copyright ? StrYes : StrNo), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtOriginal"), streamInfo.sample.original ? StrYes : StrNo), 4, 4));
            }
            // Sample count and sample duration are listed only for audio-only files, where this
            // stream's details sit directly under the audio root; they are marked predicted unless
            // the scan was full.
            if (streamInfo.OwnerList.IsAudioOnlyMpeg) {
                if (streamInfo.SamplesCount > 0L) {
                    this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSamplesCount"), streamInfo.SamplesCount), streamNode, !streamInfo.IsFullScan);
                }
                if (samplesDuration > 0.0) {
                    span = TimeSpan.FromMilliseconds(samplesDuration);
                    this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSamplesDuration"), span.Hours, span.Minutes, span.Seconds, span.Milliseconds), streamNode, !streamInfo.IsFullScan);
                }
            }
            // The average bitrate is computed from SamlesLength over the sample duration in
            // milliseconds, with the PTS duration as fallback; if both are zero it is skipped.
            if (streamInfo.SamlesLength > 0L) {
                double d = samplesDuration;
                if (d == 0.0) {
                    d = streamDuration.TotalMilliseconds;
                }
                if (d > 0.0) {
                    // num is bits per millisecond times 1024; for example, SamlesLength 1,600,000
                    // and d 100,000 ms give 1024*1,600,000*8/100,000 = 131072, so num2 =
                    // 131072/1024 = 128.
                    int num = Convert.ToInt32(Math.Round((double)(((1024.0 * streamInfo.SamlesLength) * 8.0) / d)));
                    int num2 = num / 0x400;
                    // The average is worth showing only when it falls more than 10% away from the
                    // header bitrate: with num2 128, a header rate of 128 gives a ratio of 1.0 and
                    // is hidden, while 192 gives 0.67 (below 0.9) and is shown.
                    bool flag = (num > 0) && ((streamInfo.sample.BitRate > 0) && ((((1.0 * ((double)num2)) / ((double)streamInfo.sample.BitRate)) > 1.1) || ((((double)num2) / ((double)streamInfo.sample.BitRate)) < 0.9)));
                    // A header bitrate of zero always lets the computed average through, formatted
                    // as num and num/1024.
                    if (flag || (streamInfo.sample.BitRate == 0)) {
                        this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAvgBitrate"), num, num / 0x400), streamNode, !streamInfo.IsFullScan);
                    }
                }
            }
        }

        /// <summary>
        /// Appends private-stream-1 audio details for exactly one of AC-3, PCM or DTS, checked in
        /// that order; num keeps the bitrate taken from the frame header so a computed average is
        /// added only when none was found.
        /// </summary>
        private void AddPrivateSoundInfo(MpegPrivateStream1Info privInfo, TreeNode streamNode, TimeSpan streamDuration) {
            double samplesDuration = privInfo.SamplesDuration;
            int num = 0;
            // AC-3 branch: the channel text, bitrate, sampling frequency and sample duration come
            // straight from the frame fields.
            if (privInfo.ac3sample != null) {
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3AudioCoding"), this.GetAC3ChannelsString(privInfo.ac3sample)), 4, 4));
                num = privInfo.ac3sample.BitRate;
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtBitrate"), privInfo.ac3sample.BitRate), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSamplingFrequency"), privInfo.ac3sample.SamplingFrequency), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSampleDuration"), privInfo.ac3sample.SampleDuration), 4, 4));
                // Each production-information block becomes its own sub-node holding the mix
                // level, shown as the field value plus 80, and the room type.
                if (privInfo.ac3sample.audprodie) {
                    TreeNode node = new TreeNode(Loc.GetString("ctlMpegInfo.AC3ProdEnv"), 4, 4);
                    streamNode.Nodes.Add(node);
                    node.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3MixLevel"), privInfo.ac3sample.mixlevel + 80), 4, 4));
                    node.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3RoomType"), this.GetAC3RoomTypeString(privInfo.ac3sample.roomtyp)), 4, 4));
                }
                if (privInfo.ac3sample.audprodi2e) {
                    TreeNode node2 = new TreeNode(Loc.GetString("ctlMpegInfo.AC3ProdEnv2"), 4, 4);
                    streamNode.Nodes.Add(node2);
                    node2.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3MixLevel"), privInfo.ac3sample.mixlevel2 + 80), 4, 4));
                    node2.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3RoomType"), this.GetAC3RoomTypeString(privInfo.ac3sample.roomtyp2)), 4, 4));
                }
                // Dialogue normalization is shown as a negated field value, and a zero field is
                // shown as -31; for example a field of 27 is shown as -27.
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3DailogueNorm"), (privInfo.ac3sample.dialnorm == 0) ? -31 : -privInfo.ac3sample.dialnorm), 4, 4));
                // The second dialogue normalization value is listed only for dual-mono streams,
                // matching the second production block.
                if (privInfo.ac3sample.acmod == MpegAudio.AudioChannelMode.DualMonophonic) {
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3DailogueNorm2"), (privInfo.ac3sample.dialnorm2 == 0) ? -31 : -privInfo.ac3sample.dialnorm2), 4, 4));
                }
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtCopyrighted"), privInfo.ac3sample.copyrightb ? StrYes : StrNo), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtOriginal"), privInfo.ac3sample.origbs ? StrYes : StrNo), 4, 4));
                // The type of service is listed only when it differs from CompleteMain, and its
                // enum name is split into words for display.
                if (privInfo.ac3sample.TypeOfService != MpegAudio.AC3TypeOfService.CompleteMain) {
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3TypeOfService"), this.GetAC3TypeOfServiceString(privInfo.ac3sample.TypeOfService)), 4, 4));
                }
                // With the alternative bitstream syntax the extended surround, headphone and
                // converter-type fields are listed too.
                if (privInfo.ac3sample.IsAlternativeBitStreamSystax) {
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3DolbyEXMode"), this.GetAC3DolbySurroundModeString(privInfo.ac3sample.dsurexmod)), 4, 4));
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3DolbyHeadphoneMode"), this.GetAC3DolbySurroundModeString(privInfo.ac3sample.dheadphonmod)), 4, 4));
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAC3ADConvType"), privInfo.ac3sample.adconvtyp), 4, 4));
                }
            } else if (privInfo.pcmSample != null) {
                num = privInfo.pcmSample.BitRate;
                if (privInfo.pcmSample.BitRate > 0) {
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtBitrate"), privInfo.pcmSample.BitRate / 0x400), 4, 4));
                }
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtBitsPerSample"), privInfo.pcmSample.BitsPerSample), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSamplingFrequency"), privInfo.pcmSample.SamplingFrequency), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtNumberOfChannels"), privInfo.pcmSample.NumberOfChannels), 4, 4));
                if (privInfo.pcmSample.IsDynamicRangeControlOn) {
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtDynamicRange"), privInfo.pcmSample.dynamic_range), 4, 4));
                }
            } else if (privInfo.dtsFrame != null) {
                num = Convert.ToInt32(privInfo.dtsFrame.BitRate);
                string text = string.Format(Loc.GetString("ctlMpegInfo.FmtBitrate"), privInfo.dtsFrame.BitRate);
                switch (privInfo.dtsFrame.BitRateType) {
                    case MpegAudio.DTSBitRateType.VBR:
                        text = text + " (VBR)";
                        break;

                    case MpegAudio.DTSBitRateType.Open:
                        text = text + " (open)";
                        break;

                    case MpegAudio.DTSBitRateType.Lossless:
                        text = text + " (lossless)";
                        break;
                }
                streamNode.Nodes.Add(new TreeNode(text, 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSamplingFrequency"), privInfo.dtsFrame.SamplingFrequency), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtBitsPerSample"), privInfo.dtsFrame.BitsPerSample), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtNumberOfChannels"), privInfo.dtsFrame.NumberOfChannels), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtDTSNumberOfPrimaryChannels"), privInfo.dtsFrame.PrimaryChannelCount), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtDTSChannelsConfiguration"), privInfo.dtsFrame.ChannelString), 4, 4));
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtLFEPresent"), privInfo.dtsFrame.IsLFEPresent ? StrYes : StrNo), 4, 4));
                // The LFE interpolation factor is listed only when an LFE channel is present, and
                // the extension type only when extension data exists.
                if (privInfo.dtsFrame.IsLFEPresent) {
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtDTSLFEInterpolationFactor"), privInfo.dtsFrame.LFEInterpolationFactor), 4, 4));
                }
                streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtDTSExtensionPresent"), privInfo.dtsFrame.IsExtensionDataPresent ? StrYes : StrNo), 4, 4));
                if (privInfo.dtsFrame.IsExtensionDataPresent) {
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtDTSExtensionType"), this.GetSplittedByCapitalsString(privInfo.dtsFrame.ExtensionDataType.ToString())), 4, 4));
                }
            }
            // Fallback average bitrate, computed with the same formula as AddMPEGSoundInfo, for
            // when no header gave a bitrate; it is always marked predicted.
            if ((privInfo.SamlesLength > 0L) && (num == 0)) {
                double d = samplesDuration;
                if (d == 0.0) {
                    d = streamDuration.TotalMilliseconds;
                }
                if (d > 0.0) {
                    int num3 = Convert.ToInt32(Math.Round((double)(((1024.0 * privInfo.SamlesLength) * 8.0) / d)));
                    this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAvgBitrate"), num3, num3 / 0x400), streamNode, true);
                }
            }
            // These counters are listed for every private stream, audio-only or not; each is
            // predicted unless the stream was fully scanned, and the length is shown both raw and
            // divided by 1024.
            if (privInfo.SamplesCount > 0L) {
                this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSamplesCount"), privInfo.SamplesCount), streamNode, !privInfo.IsFullScan);
            }
            if (privInfo.SamlesLength > 0L) {
                this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSamplesLength"), privInfo.SamlesLength, privInfo.SamlesLength / 0x400L), streamNode, !privInfo.IsFullScan);
            }
            if (samplesDuration > 0.0) {
                TimeSpan span = TimeSpan.FromMilliseconds(samplesDuration);
                this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtSamplesDuration"), span.Hours, span.Minutes, span.Seconds, span.Milliseconds), streamNode, !privInfo.IsFullScan);
            }
        }

        /// <summary>
        /// Adds the private-stream data type name and its data_identifier as two upper-case hex
        /// digits, for example 0x80 shown as "80".
        /// </summary>
        private void AddPrivateStreamDataType(MpegPrivateStream1Info streamInfo, TreeNode streamNode) {
            streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtStreamSubType"), streamInfo.Packet.DataType.ToString(), streamInfo.Packet.data_identifier.ToString("X2")), 4, 4));
        }

        /// <summary>
        /// Uses the stream's own first and last PTS values.
        /// </summary>
        private void AddStreamDuration(MpegStreamInfo info, TreeNode parentNode, out TimeSpan streamDuration) {
            this.AddStreamDuration(info.FirstPTS, info.LastPTS, parentNode, out streamDuration);
        }

        /// <summary>
        /// Adds start, end and duration nodes from two PTS values and returns the duration; PTS
        /// counts a 90 kHz clock, so dividing by 90 gives milliseconds.
        /// </summary>
        private void AddStreamDuration(ulong firstPTS, ulong lastPTS, TreeNode parentNode, out TimeSpan streamDuration) {
            TreeNode node;
            streamDuration = TimeSpan.FromTicks(0L);
            // The all-ones first value is excluded, and lastPTS must be strictly later; otherwise
            // no nodes are added and streamDuration stays zero, which callers treat as having no
            // duration.
            if ((firstPTS < 0xffffffffffffffffL) && (lastPTS > firstPTS)) {
                TimeSpan span = TimeSpan.FromMilliseconds((double)((1.0 * firstPTS) / 90.0));
                node = new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtPTSStart"), span.Hours, span.Minutes, span.Seconds, span.Milliseconds), 4, 4);
                parentNode.Nodes.Add(node);
                span = TimeSpan.FromMilliseconds((double)((1.0 * lastPTS) / 90.0));
                node = new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtPTSEnd"), span.Hours, span.Minutes, span.Seconds, span.Milliseconds), 4, 4);
                parentNode.Nodes.Add(node);
                // For example, firstPTS 90,000 is 1,000 ms and lastPTS 5,490,000 is 61,000 ms, so
                // the duration is 60 s and is shown as 0:1:0.0.
                span = TimeSpan.FromMilliseconds((double)((1.0 * (lastPTS - firstPTS)) / 90.0));
                streamDuration = span;
                node = new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtPTSDuration"), span.Hours, span.Minutes, span.Seconds, span.Milliseconds), 4, 4);
                parentNode.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Adds size divided by 1024, packet count and failed count, each only when its value is
        /// positive; isPredicted is passed on to every node.
        /// </summary>
        private void AddStreamStats(TreeNode parentNode, ulong packetsSize, ulong packetCount, uint failedPacketCount, bool isPredicted) {
            if (packetsSize > 0L) {
                this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtStreamSize"), packetsSize / 0x400L), parentNode, isPredicted);
            }
            if (packetCount > 0L) {
                this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtPacketCount"), packetCount), parentNode, isPredicted);
            }
            // A failed count greater than the packet count is treated as inconsistent and hidden.
            if ((failedPacketCount > 0) && (failedPacketCount <= packetCount)) {
                this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtFailedPacketCount"), failedPacketCount), parentNode, isPredicted);
            }
        }

        /// <summary>
        /// Stream statistics are predicted whenever the stream was not fully scanned.
        /// </summary>
        private void AddStreamStats(MpegStreamInfo streamInfo, TreeNode parentNode) {
            this.AddStreamStats(parentNode, streamInfo.PacketsSize, streamInfo.PacketCount, streamInfo.FailedPacketCount, !streamInfo.IsFullScan);
        }

        /// <summary>
        /// The only place that marks values as estimates: predicted text gets a " * " suffix and
        /// the italic font, and the control-wide flag is set so the bottom explanation panel
        /// appears after the refill.
        /// </summary>
        private void AddValueNode(string text, TreeNode parentNode, bool isPredicted) {
            string str = text;
            if (isPredicted) {
                str = str + " * ";
            }
            TreeNode node = new TreeNode(str, 4, 4);
            if (isPredicted) {
                node.NodeFont = predictedNodeFont;
                this.hasPredictedNodes = true;
            }
            parentNode.Nodes.Add(node);
        }

        /// <summary>
        /// Appends video details: an optional GOP time-code block, sequence-header fields, the
        /// payload length and a computed average bitrate; nothing is added if the stream has no
        /// first packet.
        /// </summary>
        private void AddVideoStream(MpegFileInfo info, MpegVideoStreamInfo streamInfo, TreeNode streamNode, TimeSpan streamDuration) {
            if (streamInfo.Packet != null) {
                MpegVideo.VideoPESPacket packet = streamInfo.Packet;
                MpegVideo.VideoPESPacket lastPacket = streamInfo.LastPacket;
                // The GOP block requires the duration argument to equal TimeSpan.MinValue, a GOP
                // header on both the first and last packets, and time codes that differ in hours,
                // minutes or seconds.
                if ((((streamDuration == TimeSpan.MinValue) && (packet.gopHeader != null)) && ((lastPacket != null) && (lastPacket.gopHeader != null))) && ((packet.gopHeader.TimeCodeHours != lastPacket.gopHeader.TimeCodeHours) || ((packet.gopHeader.TimeCodeMinutes != lastPacket.gopHeader.TimeCodeMinutes) || (packet.gopHeader.TimeCodeSeconds != lastPacket.gopHeader.TimeCodeSeconds)))) {
                    TreeNode node = new TreeNode("GOP Header", 4, 4);
                    streamNode.Nodes.Add(node);
                    this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtGOPStart"), packet.gopHeader.TimeCodeHours, packet.gopHeader.TimeCodeMinutes, packet.gopHeader.TimeCodeSeconds), node, false);
                    // The end time code and the duration are marked predicted and the start is
                    // not.
                    this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtGOPEnd"), lastPacket.gopHeader.TimeCodeHours, lastPacket.gopHeader.TimeCodeMinutes, lastPacket.gopHeader.TimeCodeSeconds), node, true);
                    // TimeSpan normalizes negative parts: a start of 0:59:50 and an end of 1:00:10
                    // give (1, -59, -40), which is 3600-3540-40 = 20 seconds.
                    TimeSpan span = new TimeSpan(lastPacket.gopHeader.TimeCodeHours - packet.gopHeader.TimeCodeHours, lastPacket.gopHeader.TimeCodeMinutes - packet.gopHeader.TimeCodeMinutes, lastPacket.gopHeader.TimeCodeSeconds - packet.gopHeader.TimeCodeSeconds);
                    this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtGOPDuration"), span.Hours, span.Minutes, span.Seconds), node, true);
                }
                long num = 0L;
                if (packet.seqHeader != null) {
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtVersion"), packet.conformance), 4, 4));
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtResolution"), packet.seqHeader.width, packet.seqHeader.height), 4, 4));
                    // MPEG-1 uses its own aspect-ratio name table and every other version uses the
                    // second one; a code past the end of the table shows a localized unknown text
                    // rather than throwing.
                    string[] strArray = (packet.conformance == MpegVersion.MPEG1) ? MpegVideo.AspectRatioNames1 : MpegVideo.AspectRatioNames2;
                    string aspectRatio = (packet.seqHeader.aspectRatio < strArray.Length) ? strArray[packet.seqHeader.aspectRatio] : Loc.GetString("ctlMpegInfo.UnknownAspectRatio");
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAspectRatio"), aspectRatio), 4, 4));
                    string pictureRate = (packet.seqHeader.pictureRate < MpegVideo.PictureRateValues.Length) ? MpegVideo.PictureRateValues[packet.seqHeader.pictureRate].ToString() : Loc.GetString("ctlMpegInfo.UnknownPicRatio");
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtPicRatio"), pictureRate), 4, 4));
                    // The sequence header stores its bitrate in 400 bit/s units; for example,
                    // 15000 gives 6,000,000 bit/s, shown as 5859 (divided by 1024) and 732
                    // (divided by 8 and 1024).
                    num = packet.seqHeader.bitrate * 400L;
                    if (num > 0L) {
                        this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtMaxBitrate"), num / 0x400L, (num / 8L) / 0x400L), streamNode, !streamInfo.IsFullScan);
                    }
                }
                ulong packetsSize = streamInfo.PacketsSize;
                ulong picturesLength = streamInfo.PicturesLength;
                // The picture payload length is listed only when it is positive and smaller than
                // the total packet size.
                if ((picturesLength > 0L) && (picturesLength < packetsSize)) {
                    this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtPicturesLength"), picturesLength / 0x400L), streamNode, !streamInfo.IsFullScan);
                }
                if (streamDuration > TimeSpan.MinValue) {
                    // The ratio makes sure picture data fills over 90% of the packets before it is
                    // trusted; durations of 0.1 s or less are skipped to avoid meaningless
                    // averages.
                    double num4 = (1.0 * picturesLength) / ((double)packetsSize);
                    if ((packetsSize > 0L) && (picturesLength > 0L) && (num4 > 0.9) && (streamDuration.TotalSeconds > 0.1)) {
                        // Average bits per second: 75,000,000 bytes over 100 s gives 6,000,000,
                        // shown as 5859 and 732.
                        int num5 = Convert.ToInt32(Math.Round((double)((picturesLength * 8L) / streamDuration.TotalSeconds)));
                        // The average is shown when no header maximum is known or when it does not
                        // exceed that maximum.
                        if ((num == 0L) || (num >= num5)) {
                            this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAvgBitrate"), num5 / 0x400, (num5 / 8) / 0x400), streamNode, true);
                        }
                    }
                }
                if (packet.sequenceDisplayExtension != null) {
                    streamNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtVideoFormat"), packet.sequenceDisplayExtension.video_format), 4, 4));
                }
            }
        }

        /// <summary>
        /// Builds a label such as "Dolby™ Digital 5.1" from the channel count and the LFE flag, and
        /// adds " (dual mono)" for dual-mono channel mode.
        /// </summary>
        private string GetAC3ChannelsString(MpegAudio.AudioSampleAC3 sample) {
            string text = "Dolby™ Digital " + sample.NumberOfChannels + (sample.lfeon ? ".1" : ".0");
            if (sample.acmod == MpegAudio.AudioChannelMode.DualMonophonic) {
                text = text + " (dual mono)";
            }
            return text;
        }

        /// <summary>
        /// Splits the enum name into words at its capitals for display.
        /// </summary>
        private string GetAC3DolbySurroundModeString(MpegAudio.AC3DolbySurroundMode m) {
            return this.GetSplittedByCapitalsString(m.ToString());
        }

        /// <summary>
        /// Only small and large rooms have their own text; any other value reads as not indicated.
        /// </summary>
        private string GetAC3RoomTypeString(MpegAudio.AC3MixingRoomType roomtyp) {
            switch (roomtyp) {
                case MpegAudio.AC3MixingRoomType.SmallRoom:
                    return Loc.GetString("ctlMpegInfo.AC3RoomTypeSmallRoom");

                case MpegAudio.AC3MixingRoomType.LargeRoom:
                    return Loc.GetString("ctlMpegInfo.AC3RoomTypeLargeRoom");
            }
            return Loc.GetString("ctlMpegInfo.AC3RoomTypeNotIndicated");
        }

        private string GetAC3TypeOfServiceString(MpegAudio.AC3TypeOfService t) {
            return this.GetSplittedByCapitalsString(t.ToString());
        }

        /// <summary>
        /// Returns an empty string when there is no packet, which makes callers leave out the type
        /// suffix; private-stream-1 packets report their data type name, and other packets are cast
        /// to an audio packet and mapped by version.
        /// </summary>
        private string GetAudioStreamType(MpegStreamInfo streamInfo) {
            if (streamInfo.Packet == null) {
                return string.Empty;
            }
            if (streamInfo.IsPrivateStream1) {
                return (streamInfo.Packet as MpegSystemStreams.PrivateStream1PESPacket).DataType.ToString();
            }
            switch (((MpegAudio.AudioPESPacket)streamInfo.Packet).Version) {
                case MpegAudio.AudioVersion.Version20:
                    return "MPEG 2";

                case MpegAudio.AudioVersion.Version25:
                    return "MPEG 2.5";

                case MpegAudio.AudioVersion.Version10:
                    return "MPEG 1";
            }
            return string.Empty;
        }

        /// <summary>
        /// Any layer other than Layer3 or Layer2 is shown as "I".
        /// </summary>
        private string GetMpegLayerString(MpegAudio.AudioLayer layer) {
            switch (layer) {
                case MpegAudio.AudioLayer.Layer3:
                    return "III";

                case MpegAudio.AudioLayer.Layer2:
                    return "II";
            }
            return "I";
        }

        /// <summary>
        /// Searches only the root level and returns the first root whose ImageIndex matches, or
        /// null; the four root properties depend on the image indexes set in the resources.
        /// </summary>
        private TreeNode GetNodeByImageIndex(int imageIndex) {
            foreach (TreeNode node in this.treeProps.Nodes) {
                if (imageIndex == node.ImageIndex) {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Inserts a space before each upper-case letter except the first character, so "AbcDef"
        /// becomes "Abc Def" and "ABc" becomes "A Bc"; the capacity is doubled so the builder need
        /// not grow.
        /// </summary>
        private string GetSplittedByCapitalsString(string s) {
            StringBuilder builder = new StringBuilder(s.Length * 2);
            for (int i = 0; i < s.Length; i++) {
                if ((builder.Length > 0) && char.IsUpper(s, i)) {
                    builder.Append(' ');
                }
                builder.Append(s[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Names a stream by its start code through the overload below.
        /// </summary>
        private string GetStreamType(MpegStreamInfo streamInfo) {
            return this.GetStreamType(streamInfo.MpegStartCode);
        }

        /// <summary>
        /// Maps a system start code to a fixed English label; codes whose low byte lies between
        /// 0xFA and 0xFE read "Reserved", and anything still unmatched gets the localized unknown
        /// text.
        /// </summary>
        private string GetStreamType(MpegStartCodes startCode) {
            string str = string.Empty;
            switch (startCode) {
                case MpegStartCodes.PACK_START_CODE:
                    str = "Packet Start Headers";
                    break;

                case MpegStartCodes.SYSTEM_HEADER_START_CODE:
                    str = "System Header";
                    break;

                case MpegStartCodes.PACKET_MIN_START_CODE:
                    str = "Program Stream Map";
                    break;

                case MpegStartCodes.PRIVATE_STREAM_1:
                    str = "Private Stream 1";
                    break;

                case MpegStartCodes.PADDING_STREAM:
                    str = "Padding";
                    break;

                case MpegStartCodes.PRIVATE_STREAM_2:
                    str = "Private Stream 2";
                    break;

                case MpegStartCodes.ECM_STREAM:
                    str = "ECM";
                    break;

                case MpegStartCodes.EMM_STREAM:
                    str = "EMM";
                    break;

                case MpegStartCodes.ANCILLARY_STREAM:
                    str = "Ancillary";
                    break;

                case MpegStartCodes.ISO_IEC_13522_STREAM:
                    str = "ISO/IEC 13522";
                    break;

                case MpegStartCodes.ITU_T_H_222_1_A:
                    str = "ITU-T Rec. H.222.1 type A";
                    break;

                case MpegStartCodes.ITU_T_H_222_1_B:
                    str = "ITU-T Rec. H.222.1 type B";
                    break;

                case MpegStartCodes.ITU_T_H_222_1_C:
                    str = "ITU-T Rec. H.222.1 type C";
                    break;

                case MpegStartCodes.ITU_T_H_222_1_D:
                    str = "ITU-T Rec. H.222.1 type D";
                    break;

                case MpegStartCodes.ITU_T_H_222_1_E:
                    str = "ITU-T Rec. H.222.1 type E";
                    break;

                case MpegStartCodes.DSM_CC_STREAM:
                    str = "ISO/IEC 13818-6 DSMCC";
                    break;

                case MpegStartCodes.PROGRAM_STREAM_DIRECTORY:
                    str = "Program Stream Directory";
                    break;

                default:
                    if (((byte)startCode >= 0xFA) && ((byte)startCode <= 0xFE)) {
                        str = "Reserved";
                    }
                    break;
            }
            if (str.Length == 0) {
                str = Loc.GetString("ctlMpegInfo.UnknownStreamType");
            }
            return str;
        }

        /// <summary>
        /// Designer-style setup that loads nearly every property from the control's resources. That
        /// includes the image list and the four root nodes, whose image indexes the root properties
        /// look up. It then adds the tree and the bottom panel, which holds the approximate-values
        /// label, to the control.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ResourceManager manager = new ResourceManager(typeof(ctlMpegFileInfo));
            this.imageList1 = new ImageList(this.components);
            this.treeProps = new TreeView();
            this.pnlBottom = new Panel();
            this.lblApproxValues = new Label();
            this.pnlBottom.SuspendLayout();
            base.SuspendLayout();
            this.imageList1.ImageSize = (Size)manager.GetObject("imageList1.ImageSize");
            this.imageList1.ImageStream = (ImageListStreamer)manager.GetObject("imageList1.ImageStream");
            this.imageList1.TransparentColor = Color.Lime;
            this.treeProps.AccessibleDescription = manager.GetString("treeProps.AccessibleDescription");
            this.treeProps.AccessibleName = manager.GetString("treeProps.AccessibleName");
            this.treeProps.Anchor = (AnchorStyles)manager.GetObject("treeProps.Anchor");
            this.treeProps.BackColor = SystemColors.Window;
            this.treeProps.BackgroundImage = (Image)manager.GetObject("treeProps.BackgroundImage");
            this.treeProps.Dock = (DockStyle)manager.GetObject("treeProps.Dock");
            this.treeProps.Enabled = (bool)manager.GetObject("treeProps.Enabled");
            this.treeProps.Font = (Font)manager.GetObject("treeProps.Font");
            this.treeProps.FullRowSelect = true;
            this.treeProps.HideSelection = false;
            this.treeProps.HotTracking = true;
            this.treeProps.ImageIndex = (int)manager.GetObject("treeProps.ImageIndex");
            this.treeProps.ImageList = this.imageList1;
            this.treeProps.ImeMode = (ImeMode)manager.GetObject("treeProps.ImeMode");
            this.treeProps.Indent = (int)manager.GetObject("treeProps.Indent");
            this.treeProps.ItemHeight = (int)manager.GetObject("treeProps.ItemHeight");
            this.treeProps.Location = (Point)manager.GetObject("treeProps.Location");
            this.treeProps.Name = "treeProps";
            this.treeProps.Nodes.AddRange(new TreeNode[] { ((TreeNode)manager.GetObject("treeProps.Nodes")), ((TreeNode)manager.GetObject("treeProps.Nodes1")), ((TreeNode)manager.GetObject("treeProps.Nodes2")), ((TreeNode)manager.GetObject("treeProps.Nodes3")) });
            this.treeProps.RightToLeft = (RightToLeft)manager.GetObject("treeProps.RightToLeft");
            this.treeProps.SelectedImageIndex = (int)manager.GetObject("treeProps.SelectedImageIndex");
            this.treeProps.ShowRootLines = false;
            this.treeProps.Size = (Size)manager.GetObject("treeProps.Size");
            this.treeProps.TabIndex = (int)manager.GetObject("treeProps.TabIndex");
            this.treeProps.Text = manager.GetString("treeProps.Text");
            this.treeProps.Visible = (bool)manager.GetObject("treeProps.Visible");
            this.pnlBottom.AccessibleDescription = manager.GetString("pnlBottom.AccessibleDescription");
            this.pnlBottom.AccessibleName = manager.GetString("pnlBottom.AccessibleName");
            this.pnlBottom.Anchor = (AnchorStyles)manager.GetObject("pnlBottom.Anchor");
            this.pnlBottom.AutoScroll = (bool)manager.GetObject("pnlBottom.AutoScroll");
            this.pnlBottom.AutoScrollMargin = (Size)manager.GetObject("pnlBottom.AutoScrollMargin");
            this.pnlBottom.AutoScrollMinSize = (Size)manager.GetObject("pnlBottom.AutoScrollMinSize");
            this.pnlBottom.BackgroundImage = (Image)manager.GetObject("pnlBottom.BackgroundImage");
            this.pnlBottom.Controls.Add(this.lblApproxValues);
            this.pnlBottom.Dock = (DockStyle)manager.GetObject("pnlBottom.Dock");
            this.pnlBottom.Enabled = (bool)manager.GetObject("pnlBottom.Enabled");
            this.pnlBottom.Font = (Font)manager.GetObject("pnlBottom.Font");
            this.pnlBottom.ImeMode = (ImeMode)manager.GetObject("pnlBottom.ImeMode");
            this.pnlBottom.Location = (Point)manager.GetObject("pnlBottom.Location");
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.RightToLeft = (RightToLeft)manager.GetObject("pnlBottom.RightToLeft");
            this.pnlBottom.Size = (Size)manager.GetObject("pnlBottom.Size");
            this.pnlBottom.TabIndex = (int)manager.GetObject("pnlBottom.TabIndex");
            this.pnlBottom.Text = manager.GetString("pnlBottom.Text");
            this.pnlBottom.Visible = (bool)manager.GetObject("pnlBottom.Visible");
            this.lblApproxValues.AccessibleDescription = manager.GetString("lblApproxValues.AccessibleDescription");
            this.lblApproxValues.AccessibleName = manager.GetString("lblApproxValues.AccessibleName");
            this.lblApproxValues.Anchor = (AnchorStyles)manager.GetObject("lblApproxValues.Anchor");
            this.lblApproxValues.AutoSize = (bool)manager.GetObject("lblApproxValues.AutoSize");
            this.lblApproxValues.Dock = (DockStyle)manager.GetObject("lblApproxValues.Dock");
            this.lblApproxValues.Enabled = (bool)manager.GetObject("lblApproxValues.Enabled");
            this.lblApproxValues.Font = (Font)manager.GetObject("lblApproxValues.Font");
            this.lblApproxValues.Image = (Image)manager.GetObject("lblApproxValues.Image");
            this.lblApproxValues.ImageAlign = (ContentAlignment)manager.GetObject("lblApproxValues.ImageAlign");
            this.lblApproxValues.ImageIndex = (int)manager.GetObject("lblApproxValues.ImageIndex");
            this.lblApproxValues.ImeMode = (ImeMode)manager.GetObject("lblApproxValues.ImeMode");
            this.lblApproxValues.Location = (Point)manager.GetObject("lblApproxValues.Location");
            this.lblApproxValues.Name = "lblApproxValues";
            this.lblApproxValues.RightToLeft = (RightToLeft)manager.GetObject("lblApproxValues.RightToLeft");
            this.lblApproxValues.Size = (Size)manager.GetObject("lblApproxValues.Size");
            this.lblApproxValues.TabIndex = (int)manager.GetObject("lblApproxValues.TabIndex");
            this.lblApproxValues.Text = manager.GetString("lblApproxValues.Text");
            this.lblApproxValues.TextAlign = (ContentAlignment)manager.GetObject("lblApproxValues.TextAlign");
            this.lblApproxValues.Visible = (bool)manager.GetObject("lblApproxValues.Visible");
            base.AccessibleDescription = manager.GetString("$this.AccessibleDescription");
            base.AccessibleName = manager.GetString("$this.AccessibleName");
            this.AutoScroll = (bool)manager.GetObject("$this.AutoScroll");
            base.AutoScrollMargin = (Size)manager.GetObject("$this.AutoScrollMargin");
            base.AutoScrollMinSize = (Size)manager.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (Image)manager.GetObject("$this.BackgroundImage");
            base.Controls.Add(this.treeProps);
            base.Controls.Add(this.pnlBottom);
            base.Enabled = (bool)manager.GetObject("$this.Enabled");
            this.Font = (Font)manager.GetObject("$this.Font");
            base.ImeMode = (ImeMode)manager.GetObject("$this.ImeMode");
            base.Location = (Point)manager.GetObject("$this.Location");
            base.Name = "ctlMpegFileInfo";
            this.RightToLeft = (RightToLeft)manager.GetObject("$this.RightToLeft");
            base.Size = (Size)manager.GetObject("$this.Size");
            this.pnlBottom.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Write-only entry point that rebuilds the whole tree from the attribute's serialized
        /// bytes. A null attribute or null value leaves the tree cleared, and in that case the
        /// panel visibility and expansion are left as they were.
        /// </summary>
        internal FileAttribute Attribute {
            set {
                this.Clear();
                if ((value != null) && (value.AttributeValue != null)) {
                    try {
                        BinaryFormatter formatter = new BinaryFormatter();
                        // The binder is set before deserializing and is built from the assembly
                        // that defines MpegFileInfo.
                        formatter.Binder = new DiskCatalogue.Common.OwnTypesBinder(typeof(MpegFileInfo).Assembly);
                        MemoryStream serializationStream = new MemoryStream(value.AttributeValue);
                        MpegFileInfo info = null;
                        try {
                            info = (MpegFileInfo)formatter.Deserialize(serializationStream);
                        } finally {
                            serializationStream.Close();
                        }
                        if (info != null) {
                            TreeNode infosNode = null;
                            TreeNode parentNode = null;
                            TreeNode node = null;
                            // General program-stream facts are listed only when a system header
                            // was parsed: subformat, the Macrovision flag, stream bounds, the
                            // maximum rate and the overall PTS span.
                            if (info.streamList.ProgramStreamSystemHeader != null) {
                                infosNode = this.InfosNode;
                                if (info.streamList.isRiffCDXA) {
                                    infosNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.fmtSubformat"), "RIFF/CDXA"), 4, 4));
                                }
                                if (info.streamList.isMacrovisionOn) {
                                    infosNode.Nodes.Add(new TreeNode(Loc.GetString("ctlMpegInfo.MacrovisionOn"), 4, 4));
                                }
                                infosNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtAudioStreamCount"), info.streamList.ProgramStreamSystemHeader.audio_bound), 4, 4));
                                infosNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtVideoStreamCount"), info.streamList.ProgramStreamSystemHeader.video_bound), 4, 4));
                                if (info.streamList.maxRate > 0) {
                                    // maxRate is scaled by 400 to bits per second and shown
                                    // divided by 1024 and by 8 then 1024, marked predicted unless
                                    // the whole list was fully scanned.
                                    uint num = info.streamList.maxRate * 400;
                                    this.AddValueNode(string.Format(Loc.GetString("ctlMpegInfo.FmtMaxDataRate"), num / 0x400, (num / 8) / 0x400), infosNode, !info.streamList.IsFullScan);
                                }
                                TimeSpan zero = TimeSpan.FromTicks(0L);
                                this.AddStreamDuration(info.streamList.firstPTS, info.streamList.lastPTS, infosNode, out zero);
                            }
                            string text = string.Empty;
                            // Running number for non-subtitle streams filed under the info root,
                            // which also holds the summary nodes; audio, video and subtitle names
                            // are numbered from their root's current child count instead.
                            int num2 = 1;
                            for (int i = 0; i < info.streamList.StreamCount; i++) {
                                MpegStreamInfo streamInfo = info.streamList[i];
                                // Streams whose packets all failed are left out entirely, so they
                                // neither get a node nor take up a number.
                                if (!streamInfo.AllPacketsFailed) {
                                    TimeSpan minValue = TimeSpan.MinValue;
                                    if (streamInfo.IsAudioStream) {
                                        parentNode = this.AudioNode;
                                        // In an audio-only file no per-stream node is created, and
                                        // node stays null here so the details fall through to the
                                        // audio root itself.
                                        if (!info.streamList.IsAudioOnlyMpeg) {
                                            text = string.Format(Loc.GetString("ctlMpegInfo.FmtAudioStreamName"), parentNode.Nodes.Count + 1);
                                            string audioStreamType = this.GetAudioStreamType(streamInfo);
                                            if (audioStreamType.Length > 0) {
                                                text = text + " (" + audioStreamType + ")";
                                            }
                                            node = new TreeNode(text, parentNode.ImageIndex, parentNode.SelectedImageIndex);
                                            parentNode.Nodes.Add(node);
                                            if ((streamInfo.Packet != null) && streamInfo.Packet.IsScrambled) {
                                                node.Nodes.Add(new TreeNode(Loc.GetString("ctlMpegInfo.IsScrabmled"), 4, 4));
                                            }
                                            TreeNode node3 = new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtStreamId"), streamInfo.IsPrivateStream1 ? "Private Stream 1" : streamInfo.StreamID.ToString(), streamInfo.StreamID.ToString("X2")), 4, 4);
                                            node.Nodes.Add(node3);
                                        }
                                        if (node == null) {
                                            node = parentNode;
                                        }
                                        if (streamInfo.IsPrivateStream1) {
                                            this.AddPrivateStreamDataType(streamInfo as MpegPrivateStream1Info, node);
                                        }
                                        // The duration is computed before the sound helpers run
                                        // because they fall back to it for the average bitrate.
                                        this.AddStreamDuration(streamInfo, node, out minValue);
                                        if (streamInfo.IsPrivateStream1) {
                                            this.AddPrivateSoundInfo(streamInfo as MpegPrivateStream1Info, node, minValue);
                                        } else {
                                            this.AddMPEGSoundInfo(streamInfo as MpegAudioStreamInfo, node, minValue);
                                        }
                                        // Packet statistics are skipped for audio-only files.
                                        if (!info.streamList.IsAudioOnlyMpeg) {
                                            this.AddStreamStats(streamInfo, node);
                                        }
                                        continue;
                                    }
                                    // Video streams get their statistics and PTS duration before
                                    // AddVideoStream, which uses that duration for the average
                                    // bitrate.
                                    if (streamInfo.IsVideoStream) {
                                        parentNode = this.VideoNode;
                                        text = string.Format(Loc.GetString("ctlMpegInfo.FmtVideoStreamName"), parentNode.Nodes.Count + 1);
                                        node = new TreeNode(text, parentNode.ImageIndex, parentNode.SelectedImageIndex);
                                        parentNode.Nodes.Add(node);
                                        TreeNode node4 = new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtStreamId"), streamInfo.IsPrivateStream1 ? "Private Stream 1" : streamInfo.StreamID.ToString(), streamInfo.StreamID.ToString("X2")), 4, 4);
                                        node.Nodes.Add(node4);
                                        if ((streamInfo.Packet != null) && streamInfo.Packet.IsScrambled) {
                                            node.Nodes.Add(new TreeNode(Loc.GetString("ctlMpegInfo.IsScrabmled"), 4, 4));
                                        }
                                        if (streamInfo.IsPrivateStream1) {
                                            this.AddPrivateStreamDataType(streamInfo as MpegPrivateStream1Info, node);
                                        }
                                        this.AddStreamStats(streamInfo, node);
                                        this.AddStreamDuration(streamInfo, node, out minValue);
                                        this.AddVideoStream(info, streamInfo as MpegVideoStreamInfo, node, minValue);
                                        continue;
                                    }
                                    int num4 = 0;
                                    // Private-stream-1 subpicture streams go under the subtitles
                                    // root; every other unrecognized stream goes under the info
                                    // root.
                                    if (streamInfo.IsPrivateStream1 && ((streamInfo.Packet != null) && (((MpegPrivateStream1Info)streamInfo).Packet.DataType == PrivateStream1StreamTypes.Subpicture))) {
                                        parentNode = this.SubtitlesNode;
                                        num4 = parentNode.Nodes.Count + 1;
                                    } else {
                                        parentNode = this.InfosNode;
                                        num4 = num2++;
                                    }
                                    text = string.Format(Loc.GetString("ctlMpegInfo.FmtOtherStreamName"), num4);
                                    node = new TreeNode(text, parentNode.ImageIndex, parentNode.SelectedImageIndex);
                                    parentNode.Nodes.Add(node);
                                    node.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtStreamType"), this.GetStreamType(streamInfo)), 4, 4));
                                    if (streamInfo.IsPrivateStream1) {
                                        this.AddPrivateStreamDataType(streamInfo as MpegPrivateStream1Info, node);
                                    }
                                    TreeNode node5 = new TreeNode(string.Format(Loc.GetString("ctlMpegInfo.FmtStreamId"), streamInfo.StreamID, streamInfo.StreamID.ToString("X2")), 4, 4);
                                    node.Nodes.Add(node5);
                                    if ((streamInfo.Packet != null) && streamInfo.Packet.IsScrambled) {
                                        node.Nodes.Add(new TreeNode(Loc.GetString("ctlMpegInfo.IsScrabmled"), 4, 4));
                                    }
                                    this.AddStreamStats(streamInfo, node);
                                    this.AddStreamDuration(streamInfo, node, out minValue);
                                }
                            }
                            // Summary nodes for pack headers, system headers and the directory are
                            // added after all streams, so they come last under the info root.
                            parentNode = this.InfosNode;
                            if (info.streamList.ProgramStreamPackHeader != null) {
                                node = new TreeNode(this.GetStreamType(MpegStartCodes.PACK_START_CODE), parentNode.ImageIndex, parentNode.SelectedImageIndex);
                                parentNode.Nodes.Add(node);
                                // These counts are cast to ulong to fit the shared statistics
                                // overload.
                                this.AddStreamStats(node, info.streamList.ProgramStreamPackHeadersSize, (ulong)info.streamList.ProgramStreamPackHeaderCount, info.streamList.FailedProgramStreamPackHeaderCount, !info.streamList.IsFullScan);
                            }
                            if (info.streamList.ProgramStreamSystemHeader != null) {
                                node = new TreeNode(this.GetStreamType(MpegStartCodes.SYSTEM_HEADER_START_CODE), parentNode.ImageIndex, parentNode.SelectedImageIndex);
                                parentNode.Nodes.Add(node);
                                this.AddStreamStats(node, info.streamList.ProgramStreamSystemHeadersSize, (ulong)info.streamList.ProgramStreamSystemHeaderCount, info.streamList.FailedProgramStreamSystemHeaderCount, !info.streamList.IsFullScan);
                            }
                            if (info.streamList.ProgramStreamDirectory != null) {
                                node = new TreeNode(this.GetStreamType(MpegStartCodes.PROGRAM_STREAM_DIRECTORY), parentNode.ImageIndex, parentNode.SelectedImageIndex);
                                parentNode.Nodes.Add(node);
                                this.AddStreamStats(node, info.streamList.ProgramStreamDirectoriesSize, (ulong)info.streamList.ProgramStreamDirectoryCount, info.streamList.FailedProgramStreamDirectoryCount, !info.streamList.IsFullScan);
                            }
                        }
                    } catch (Exception exception) {
                        // Errors from any stage are logged and swallowed, so the control shows
                        // whatever was built before the failure.
                        FilterConfig.Log.error(exception);
                    } finally {
                        // Runs after success or failure: shows the approximate-values panel only
                        // if some predicted node was added, expands everything and selects the
                        // first root.
                        this.pnlBottom.Visible = this.hasPredictedNodes;
                        this.treeProps.ExpandAll();
                        if (this.treeProps.Nodes.Count > 0) {
                            this.treeProps.SelectedNode = this.treeProps.Nodes[0];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Root for audio streams, found by image index 0.
        /// </summary>
        private TreeNode AudioNode {
            get {
                return this.GetNodeByImageIndex(0);
            }
        }

        /// <summary>
        /// Root for general information, summaries and other streams, found by image index 5.
        /// </summary>
        private TreeNode InfosNode {
            get {
                return this.GetNodeByImageIndex(5);
            }
        }

        /// <summary>
        /// Root for subpicture streams, found by image index 3.
        /// </summary>
        private TreeNode SubtitlesNode {
            get {
                return this.GetNodeByImageIndex(3);
            }
        }

        /// <summary>
        /// Root for video streams, found by image index 1.
        /// </summary>
        private TreeNode VideoNode {
            get {
                return this.GetNodeByImageIndex(1);
            }
        }
    }
}
