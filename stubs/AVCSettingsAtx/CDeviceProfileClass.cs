// Stand-in for the AVCSettingsAtx COM server's CDeviceProfile (device video/audio profile table):
// answers from the profile table DeviceProfiles.txt carried in this assembly.
using System;
using System.Collections;
using System.Globalization;
using System.IO;

namespace AVCSettingsAtx {
    public class CDeviceProfileClass {
        private readonly ArrayList m_video = new ArrayList();    // string[] { ID, type, frame rate, resolution }
        private readonly ArrayList m_audio = new ArrayList();    // string[] { ID, type, bit rate, sample, stereo }
        private string[] m_ntsc = new string[0];

        public CDeviceProfileClass() {
            using (StreamReader reader = new StreamReader(typeof(CDeviceProfileClass).Assembly.GetManifestResourceStream("DeviceProfiles.txt"))) {
                string line;
                while ((line = reader.ReadLine()) != null) {
                    string[] f = line.Split(';');
                    if (f[0] == "V") m_video.Add(new string[] { f[1], f[2], f[3], f[4] });
                    else if (f[0] == "A") m_audio.Add(new string[] { f[1], f[2], f[3], f[4], f[5] });
                    else if (f[0] == "NTSC") m_ntsc = f;
                }
            }
        }

        private static double Rate(string[] v) { return double.Parse(v[2], CultureInfo.InvariantCulture); }
        private static int Int(string s) { return int.Parse(s, CultureInfo.InvariantCulture); }

        // distinct values of field n of the rows (of the given type when type is not null), in table order
        private static ArrayList Distinct(ArrayList rows, string type, int n) {
            ArrayList list = new ArrayList();
            foreach (string[] r in rows)
                if ((type == null || r[1] == type) && !list.Contains(r[n])) list.Add(r[n]);
            return list;
        }

        private static string[] ByID(ArrayList rows, string id) {
            foreach (string[] r in rows) if (r[0] == id) return r;
            return null;
        }

        public object GetVideoTypeList() { return Distinct(m_video, null, 1).ToArray(typeof(string)); }

        public object GetVideoProfileFrameRate(string bszVideoType) {
            ArrayList rates = new ArrayList();
            foreach (string s in Distinct(m_video, bszVideoType, 2)) rates.Add(double.Parse(s, CultureInfo.InvariantCulture));
            return rates.ToArray(typeof(double));
        }

        public object GetVideoProfileResolution(string bszVideoType) { return Distinct(m_video, bszVideoType, 3).ToArray(typeof(string)); }

        // the profile of the type matching frame rate and resolution, else resolution only, else frame rate only, else ""
        public string GetVideoProfileName(string bszVideoType, string bszFrameRate, string bszResolution) {
            for (int pass = 0; pass < 3; pass++) {
                foreach (string[] v in m_video) {
                    bool rate = Rate(v).ToString() == bszFrameRate, res = v[3] == bszResolution;
                    if (v[1] == bszVideoType && (pass == 0 ? rate && res : pass == 1 ? res : rate)) return v[0];
                }
            }
            return "";
        }

        public object GetAudioTypeList() { return Distinct(m_audio, null, 1).ToArray(typeof(string)); }

        private object Ints(string type, int n) {
            ArrayList list = new ArrayList();
            foreach (string s in Distinct(m_audio, type, n)) list.Add(Int(s));
            return list.ToArray(typeof(int));
        }

        public object GetAudioProfileBitRate(string bszAudioType) { return Ints(bszAudioType, 2); }
        public object GetAudioProfileSample(string bszAudioType) { return Ints(bszAudioType, 3); }
        public object GetAudioProfileStereo(string bszAudioType) { return Ints(bszAudioType, 4); }

        public string GetAudioProfileName(string bszAudioType, int lBitRate, int lSample, int lStereo) {
            foreach (string[] a in m_audio)
                if (a[1] == bszAudioType && Int(a[2]) == lBitRate && Int(a[3]) == lSample && Int(a[4]) == lStereo) return a[0];
            return "";
        }

        public string GetVideoTypebyID(string bszProfileID) { string[] v = ByID(m_video, bszProfileID); return v == null ? "" : v[1]; }
        public double GetVideoFrameRatebyID(string bszProfileID) { string[] v = ByID(m_video, bszProfileID); return v == null ? 0.0 : Rate(v); }
        public string GetVideoResolutionbyID(string bszProfileID) { string[] v = ByID(m_video, bszProfileID); return v == null ? "" : v[3]; }
        public string GetAudioTypebyID(string bszProfileID) { string[] a = ByID(m_audio, bszProfileID); return a == null ? "" : a[1]; }
        public int GetAudioBitRatebyID(string bszProfileID) { string[] a = ByID(m_audio, bszProfileID); return a == null ? 0 : Int(a[2]); }
        public int GetAudioSamplebyID(string bszProfileID) { string[] a = ByID(m_audio, bszProfileID); return a == null ? 0 : Int(a[3]); }
        public int GetAudioStereobyID(string bszProfileID) { string[] a = ByID(m_audio, bszProfileID); return a == null ? 0 : Int(a[4]); }

        // NTSC (1) where the machine's region is an NTSC region of the table, else PAL (0)
        public int IsDefaultNTSC() { return Array.IndexOf(m_ntsc, RegionInfo.CurrentRegion.TwoLetterISORegionName, 1) > 0 ? 1 : 0; }
    }
}
