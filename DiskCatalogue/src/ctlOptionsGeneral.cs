/*
 * Shows the general options from the shared UserConfig in an options page and writes them back.
 * The constructor fills the language list: subfolders of the application directory whose names
 * parse as cultures, matched against the neutral cultures, with en-US always added. The Load
 * handler copies the configuration into the controls and only then sets isInitialized and
 * showLocaleChangeNotification. Until then, IsModified and LanguageChanged report false and
 * picking a language shows no notice. AcceptChanges writes the control states to UserConfig.Cfg
 * and RejectChanges reloads them. The two tray checkboxes keep each other consistent through their
 * CheckedChanged handlers.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Threading;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Optionsdialog zur Einstellung allgemeiner Einstellungen
    /// </summary>
    public partial class ctlOptionsGeneral : System.Windows.Forms.UserControl, IOptionsControl
    {
        /// <summary>
        /// Aktuelle Konfiguration
        /// </summary>
        private UserConfig Cfg { get { return UserConfig.Cfg; } }

        /// <summary>
        /// Internes Flag: Initialisierung erfolgt?
        /// </summary>
        private bool isInitialized = false;

        /// <summary>
        /// Selbstgebaute Klasse zur Aufnahme von Informationen der verfügbaren Sprachen
        /// </summary>
        private class LanguageItem
        {
            /// <summary>
            /// Sprachspezifische Informationen
            /// </summary>
            public CultureInfo culture = null;

            /// <summary>
            /// Initialisierender Konstruktor
            /// </summary>
            /// <param name="info">Sprachspezifische Informationen</param>
            public LanguageItem(CultureInfo info)
            {
                this.culture = info;
            }

            /// <summary>
            /// String-Darstellung
            /// </summary>
            /// <returns>String</returns>
            public override string ToString()
            {
                // This text is what the language combo box displays, for example "Deutsch -
                // German" for the neutral culture "de"; an item without a culture falls back to
                // the type name.
                if (this.culture != null)
                    return string.Format("{0} - {1}", this.culture.NativeName, this.culture.EnglishName);
                return base.ToString();
            }

            /// <summary>
            /// Hashcode-Besorgung
            /// </summary>
            /// <returns>Hashcode</returns>
            public override int GetHashCode()
            {
                // The key is the three-letter Windows language name rather than the culture name,
                // so two cultures with the same Windows code, such as a neutral and a specific
                // one, hash alike; the en-US lookups in the constructor and SetInitialValues
                // depend on this.
                if (this.culture != null)
                    return this.culture.ThreeLetterWindowsLanguageName.GetHashCode();
                return base.GetHashCode();
            }

            /// <summary>
            /// Objektvergleich 
            /// </summary>
            /// <param name="obj">Vergleichsobjekt</param>
            /// <returns>true: identisch, false: nicht identisch</returns>
            public override bool Equals(object obj)
            {
                // Equality is the hash comparison from GetHashCode, which is what
                // ArrayList.Contains and Items.IndexOf use to find matches; null or any other type
                // is never equal.
                if (obj != null && obj is LanguageItem)
                    return this.GetHashCode().Equals(obj.GetHashCode());
                return false;
            }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ctlOptionsGeneral()
        {
            // Benötigt für Windows-Formular-Designer-Unterstützung
            InitializeComponent();

            // Mögliche Sprachen ermitteln
            this.cbxLanguage.Items.Clear();

            // Sprachversionen für Resourcen der Sprachen
            ArrayList allVersions = new ArrayList();

            // Gefundenes Verzeichnis durcheilen
            string[] dirs = Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory);
            // Each path has the base directory prefix cut off to leave the folder name, e.g.
            // "C:\App\" plus "C:\App\de" gives "de"; dirs is overwritten in place with these
            // names.
            for (int dirNr = 0; dirNr < dirs.Length; dirNr++)
            {
                // Verzeichnisnamen holen
                dirs[dirNr] = dirs[dirNr].Remove(0, AppDomain.CurrentDomain.BaseDirectory.Length);

                // Test, ob gültige Sprachversion oder nicht
                try
                {
                    // A folder name that CultureInfo rejects throws here and is skipped by the
                    // empty catch, so only folders named like cultures become entries in
                    // allVersions.
                    CultureInfo cultureInfo = new CultureInfo(dirs[dirNr]);

                    // ...gültig
                    LanguageItem item = new LanguageItem(cultureInfo);
                    allVersions.Add(item);

                    // Protokolliren
                    UserConfig.Log.trace("Available language: {0}", dirs[dirNr]);
                }
                catch (Exception)
                {
                    // ...nicht gültig
                }
            } // for dirNr --------------------------------------

            // Voreingestelle CultureInfo des Threads als LanguageItem
            LanguageItem threadItem = new LanguageItem(Thread.CurrentThread.CurrentUICulture);

            // Alle GlobalConfig-Informationen holen
            CultureInfo[] allCultures = CultureInfo.GetCultures(CultureTypes.NeutralCultures);

            // Liste durcheilen und installierte Sprachversionen ausfiltern
            foreach(CultureInfo info in allCultures)
            {
                // A neutral culture is offered if a culture folder has the same Windows language
                // code or if it matches en-US; en-US is offered even without a folder.
                LanguageItem item = new LanguageItem(info);
                if (allVersions.Contains(item) || item.Equals(new LanguageItem(CultureInfo.CreateSpecificCulture("en-US"))))
                {
                    // The IndexOf check keeps one entry per Windows language code, since several
                    // neutral cultures can map to the same key.
                    if (this.cbxLanguage.Items.IndexOf(item) < 0)
                    {
                        this.cbxLanguage.Items.Add(item);
                        // The entry matching the thread's UI culture is selected as it is added;
                        // if more than one matches, the last one wins.
                        if (item.Equals(threadItem))
                            this.cbxLanguage.SelectedIndex = this.cbxLanguage.Items.Count-1;
                    }
                }
            }

            // Install en-US as default
            if (this.cbxLanguage.SelectedIndex < 0)
            {
                // If nothing matched the thread culture, en-US is selected; if en-US is not in the
                // list either, the box stays without a selection.
                LanguageItem item = new LanguageItem(CultureInfo.CreateSpecificCulture("en-US"));
                int i = this.cbxLanguage.Items.IndexOf(item);
                if (i > -1)
                    this.cbxLanguage.SelectedIndex = i;
            }
        }

        #region Methoden aus IOptionsDialog

        /// <summary>
        /// Änderungen auf Datenbasis übernehmen
        /// </summary>
        /// <returns>true: Daten auf Datenbasis kopiert</returns>
        public bool AcceptChanges()
        {
            // Werte kopieren
            Cfg.SaveMainFormPos = this.chkSaveFormPos.Checked;
            Cfg.DisplayNotifyIcon = this.ckhDisplayNotifyIcon.Checked;
            Cfg.MinimizeToTray = this.chkMinimizeToTray.Checked;
            Cfg.EnableWindowAnimation = this.chkEnableAnimation.Checked;
            Cfg.WindowAnimationTime = this.trbAnimateSpeed.Value;
            // The selected index is cast directly to the enum, so the order of the combo box items
            // must match the enum values.
            Cfg.FileDoubleClickAction = (UserConfig.DblClickAction)this.cbxDoubleClickAction.SelectedIndex;

            // The language is written only when an entry is selected, and only as the culture
            // name, e.g. "de" for a neutral entry.
            if (this.cbxLanguage.SelectedItem != null && this.cbxLanguage.SelectedItem is LanguageItem)
            {
                LanguageItem item = (LanguageItem)this.cbxLanguage.SelectedItem;
                Cfg.UILanguage = item.culture.Name;
            }

            return true;
        }

        /// <summary>
        /// Daten anzeigen
        /// </summary>
        private void SetInitialValues()
        {
            // Setting these checkboxes fires the tray handlers. With DisplayNotifyIcon false and
            // MinimizeToTray true in the configuration, the first line clears MinimizeToTray, then
            // the second sets it again and so turns the icon back on, leaving both checked.
            this.chkSaveFormPos.Checked = Cfg.SaveMainFormPos;
            this.ckhDisplayNotifyIcon.Checked = Cfg.DisplayNotifyIcon;
            this.chkMinimizeToTray.Checked = Cfg.MinimizeToTray;

            this.chkEnableAnimation.Checked = Cfg.EnableWindowAnimation;
            // The designer limits the trackbar to 100..1000; TrackBar throws for a value outside
            // that range.
            this.trbAnimateSpeed.Value = Cfg.WindowAnimationTime;
            // Animation can only be switched on where the system supports it; CheckControls below
            // uses this Enabled state.
            this.chkEnableAnimation.Enabled = WindowsFunc.SupportsWindowAnimation;

            // A stored action outside the item range falls back to the first entry.
            int i = (int)Cfg.FileDoubleClickAction;
            if (i >= 0 && i < this.cbxDoubleClickAction.Items.Count)
                this.cbxDoubleClickAction.SelectedIndex = i;
            else
                this.cbxDoubleClickAction.SelectedIndex = 0;

            try
            {
                // An unparsable stored name throws and is ignored. If the culture is not found,
                // the selection from the constructor or an earlier call stays, so the en-US
                // fallback below only applies when nothing is selected at all.
                LanguageItem item = new LanguageItem(new CultureInfo(Cfg.UILanguage));
                int i2 = this.cbxLanguage.Items.IndexOf(item);
                if (i2 > -1)
                    this.cbxLanguage.SelectedIndex = i2;
            }
            catch (System.Exception)
            {
                // Nothing
            }

            // Install en-US as default
            if (this.cbxLanguage.SelectedIndex < 0)
            {
                LanguageItem item = new LanguageItem(CultureInfo.CreateSpecificCulture("en-US"));
                int i3 = this.cbxLanguage.Items.IndexOf(item);
                if (i3 > -1)
                    this.cbxLanguage.SelectedIndex = i3;
            }

            // Run after both Enabled and Checked of the animation box are set, because the slider
            // state depends on both.
            CheckControls();
        }

        /// <summary>
        /// Liest die Informationen aus der Konfiguration
        /// </summary>
        public void RejectChanges()
        {
            // Discarding edits means refilling every control from the configuration, including the
            // language selection.
            SetInitialValues();
        }

        #endregion

        /// <summary>
        /// Load-Ereignis
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ctlOptionsGeneral_Load(object sender, System.EventArgs e)
        {
            // The controls are filled before the flags are set. Handlers fired during filling
            // therefore neither count as modifications nor show the language notice.
            UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Dialogs/GeneralOptionsControl.htm");
            SetInitialValues();
            this.isInitialized = true;
            this.showLocaleChangeNotification = true;
        }

        /// <summary>
        /// Behandelt das Ereignis wenn die Property MinimizeToTray geändert wird
        /// </summary>
        /// <param name="sender">Auslösendes Objekt</param>
        /// <param name="e">Auslösende Argumente</param>
        private void chkMinimizeToTray_CheckedChanged(object sender, System.EventArgs e)
        {
            // Tray-Icon für Taskleiste setzen
            if (this.chkMinimizeToTray.Checked)
                this.ckhDisplayNotifyIcon.Checked = true;
        }

        /// <summary>
        /// Behandelt das Ereignis wenn die Property DisplayNotifyIcon geändert wird
        /// </summary>
        /// <param name="sender">Auslösendes Objekt</param>
        /// <param name="e">Auslösende Argumente</param>
        private void ckhDisplayNotifyIcon_CheckedChanged(object sender, System.EventArgs e)
        {
            // Ohne Tray-Icon kein Minimieren in die Taskleiste
            if (!this.ckhDisplayNotifyIcon.Checked)
                this.chkMinimizeToTray.Checked = false;
        }

        #region IDataEditorDialog members

        /// <summary>
        /// Wurden die Sprachversion verändert
        /// </summary>
        public bool LanguageChanged
        {
            get
            {
                // Before Load, the result is false. Afterwards the culture names are compared as
                // strings, so a stored "de-DE" against a selected "de" counts as a change even
                // though the items are equal.
                bool returnValue = this.isInitialized;
                if (returnValue && this.cbxLanguage.SelectedItem != null && this.cbxLanguage.SelectedItem is LanguageItem)
                {
                    LanguageItem item = (LanguageItem)this.cbxLanguage.SelectedItem;
                    returnValue = Cfg.UILanguage != item.culture.Name;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Daten wurden verändert?
        /// </summary>
        public bool IsModified
        {
            get
            {
                // Each control is compared with its configuration value; any difference, or a
                // changed language, marks the page as modified.
                return isInitialized && (
                    this.chkSaveFormPos.Checked != Cfg.SaveMainFormPos ||
                    this.ckhDisplayNotifyIcon.Checked != Cfg.DisplayNotifyIcon ||
                    this.chkMinimizeToTray.Checked != Cfg.MinimizeToTray ||
                    this.chkEnableAnimation.Checked != Cfg.EnableWindowAnimation ||
                    this.trbAnimateSpeed.Value != Cfg.WindowAnimationTime ||
                    this.cbxDoubleClickAction.SelectedIndex != (int)Cfg.FileDoubleClickAction ||
                    this.LanguageChanged
                    );
            }
        }

        /// <summary>
        /// Daten auf diesem Dialog gültig?
        /// </summary>
        public bool IsValid { get { return true; } }

        /// <summary>
        /// Validierungsfehler anzeigen
        /// </summary>
        public void ShowValidationError() { }

        /// <summary>
        /// Hilfe verfügbar?
        /// </summary>
        public bool IsHelpAvailable
        {
            // Help counts as available once a help keyword is registered for this control, as the
            // Load handler does.
            get { return UserConfig.HelpProvider.GetHelpKeyword(this) != null; }
        }

        /// <summary>
        /// Hilfe anzeigen
        /// </summary>
        public bool ShowHelp()
        {
            // Any exception from showing help is caught and reported as false rather than passed
            // on.
            bool returnValue = this.IsHelpAvailable;
            if (returnValue)
            {
                try
                {
                    UserConfig.ShowHelp(this);
                }
                catch (System.Exception)
                {
                    returnValue = false;
                }
            }
            return returnValue;
        }
        #endregion

        /// <summary>
        /// Change language
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private bool showLocaleChangeNotification = false;
        private void cbxLanguage_SelectedValueChanged(object sender, EventArgs e)
        {
            // Change
            if (showLocaleChangeNotification)
            {
                // The flag is cleared first, so only the first language change after Load shows
                // the notice.
                showLocaleChangeNotification = false;

                // Help-Infos holen
                HelpNavigator helpNav = HelpNavigator.Topic;
                string helpKeyword = null;
                // The current help settings are saved so the help topic can point at the restart
                // page while the message is open. The finally block restores them even if ShowInfo
                // throws.
                UserConfig.GetHelpParamsFor(this, out helpNav, out helpKeyword);

                // Show information
                UserConfig.EnableHelpFor(this, HelpNavigator.Topic, "/Errors/NewLangAfterRestart.htm");
                try
                {
                    MiscFunc.ShowInfo(this, UserConfig.Resources.GetString("messages.NewLangAfterRestart"),
                        UserConfig.Resources.GetString("messages.Information"), true);
                }
                finally { UserConfig.EnableHelpFor(this, helpNav, helpKeyword); }
            }
        }

        /// <summary>
        /// Check controls
        /// </summary>
        private void CheckControls()
        {
            // The speed slider and its label are enabled only when animation is both supported and
            // switched on.
            this.lblAnimateSpeed.Enabled = this.trbAnimateSpeed.Enabled = 
                this.chkEnableAnimation.Enabled && this.chkEnableAnimation.Checked;
        }

        /// <summary>
        /// Check animation option
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkEnableAnimation_CheckedChanged(object sender, EventArgs e)
        {
            // Re-evaluate the slider state whenever animation is switched on or off.
            CheckControls();
        }
    }
}
