using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace DiskCatalogue
{
    /// <summary>
    /// Registration form: a page to enter an activation code and a page to request one
    /// (ctlRegRequestLic). Its static members answer the licence questions of frmMain.ChLc.
    /// </summary>
    public partial class fLc : Form
    {
        private const string DateFormat = "yyyy-MM-dd";

        public fLc()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Whether a registration is present. None exists for this program, so the answer is
        /// always no and the program runs as a trial.
        /// </summary>
        public static bool IsRgd(out string userName, out long trialDays, out string productId, out string productName)
        {
            userName = String.Empty;
            trialDays = 0;
            productId = typeof(fLc).Assembly.GetName().Name;
            productName = Application.ProductName;
            return false;
        }

        /// <summary>
        /// The date of the first run, kept with the program's settings. The first call records
        /// today and saves the settings at once; an unreadable date gives DateTime.MinValue.
        /// </summary>
        public static DateTime InsDT
        {
            get
            {
                UserConfig cfg = UserConfig.Cfg;
                string date = cfg.InstallDate;
                if (date.Length == 0)
                {
                    date = DateTime.Today.ToString(DateFormat, CultureInfo.InvariantCulture);
                    cfg.InstallDate = date;
                    cfg.SaveConfig();
                }
                try
                {
                    return DateTime.ParseExact(date, DateFormat, CultureInfo.InvariantCulture);
                }
                catch (FormatException)
                {
                    return DateTime.MinValue;
                }
            }
        }

        /// <summary>
        /// The licence request for userName: a digest of the user name, this computer's name and
        /// the product, written as five groups of five hex digits.
        /// </summary>
        public static string GenLR(string userName)
        {
            string source = userName.Trim().ToUpper(CultureInfo.InvariantCulture) + "|" + Environment.MachineName + "|" + typeof(fLc).Assembly.GetName().Name;
            byte[] hash;
            using (SHA1 sha = SHA1.Create())
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(source));
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 13; i++)
                sb.Append(hash[i].ToString("X2"));
            string hex = sb.ToString(0, 25);
            return String.Join("-", new string[] { hex.Substring(0, 5), hex.Substring(5, 5), hex.Substring(10, 5), hex.Substring(15, 5), hex.Substring(20, 5) });
        }

        private void fLc_Load(object sender, EventArgs e)
        {
            UserConfig.AppearanceSettings.ApplyAppearance(this);
        }

        // DialogResult closes only a modal form; /register runs this form with Application.Run.
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
