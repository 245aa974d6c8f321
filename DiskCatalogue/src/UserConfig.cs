/*
 * Keeps per-user settings in one XML document plus two side files, input history and appearance.
 * Each is loaded from isolated storage, falling back to a plain file under the local application
 * data folder, and saved back to both places. A lazily created singleton builds the document on
 * first use. Settings getters and setters go through helpers that find or create a section and
 * element, read or write an attribute, and raise a shared modified flag. Record classes wrap
 * single elements, so their properties edit the document in place, and secrets are kept as
 * encrypted Base64 CDATA. SaveConfig writes the document only when the flag is set, then the side
 * files.
 */
namespace DiskCatalogue {
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Globalization;
	using System.IO;
	using System.IO.IsolatedStorage;
	using System.Net;
	using System.Text;
	using System.Reflection;
	using System.Resources;
	using System.Runtime.Remoting;
	using System.Windows.Forms;
	using System.Xml;
	using DiskCatalogue.Common;
	using DiskCatalogue.Controls;

	/// <summary>
	/// Reached only through Cfg, since the constructor is private. The constructor resolves paths
	/// and reads the side files; the XML document itself is loaded on the first use of Doc or
	/// RootElement.
	/// </summary>
	public class UserConfig {
		/// <summary>
		/// Fixed cap returned by MaxSearchRecords; it is never read from or written to the
		/// document.
		/// </summary>
		private const int defMaxSearchRecords = 999;

		/// <summary>
		/// Every read and write method branches on this flag. When true, isolated storage is used
		/// first and the plain file only as a fallback on read and a mirror on write.
		/// </summary>
		private bool useIsolatedStorage = true;
		private string appSubfolder = String.Empty; 
		/// <summary>
		/// Holds a trailing directory separator, so side-file names such as history.dat are
		/// appended by plain string concatenation.
		/// </summary>
		private string configFilePath = String.Empty;
		private string configFileName = String.Empty;
		private string isoDirectory = String.Empty;
		private string isoFileName = String.Empty;
		private XmlDocument xmlDoc = null;
		private XmlElement cfgRootElement = null;
		/// <summary>
		/// Set by each helper that changes the document and cleared only in SaveConfig after a
		/// successful write. Setters that write an unchanged value leave it as it is.
		/// </summary>
		private bool isModified = false;
		/// <summary>
		/// Null means not loaded yet; DataProviders fills it from the document and the add-in
		/// folder on first access.
		/// </summary>
		private ArrayList dataProviders = null;
		/// <summary>
		/// Bound to the ActiveDataProvider element, so it is a separate copy and not one of the
		/// objects in dataProviders.
		/// </summary>
		private DataProviderRecord activeDataProvider = null;
		private ArrayList filters = null;
		private Hashtable controlAppearances = new Hashtable();

		private UserConfig() {
			// The simple assembly name drives every path. For a name of DiskCatalogue, the
			// isolated file is DiskCatalogue\DiskCatalogue.xml and the plain file is the same
			// relative path under the local application data folder. A dotted name such as A.B
			// would give the subfolder A.
			string appName = Assembly.GetExecutingAssembly().GetName().Name;
			appSubfolder = System.IO.Path.GetFileNameWithoutExtension(appName);
			try {
				#region determine configuration file locations
				isoDirectory = appSubfolder;
				isoFileName = System.IO.Path.Combine(
					isoDirectory, appName + ".xml"
				);
				configFilePath = System.IO.Path.Combine(
					System.Environment.GetFolderPath(
						System.Environment.SpecialFolder.LocalApplicationData
					),
					appSubfolder
				);
				// Adds the separator only when it is missing, so the concatenations in the
				// side-file methods always produce folder\file.
				if (!configFilePath.EndsWith(
					System.IO.Path.DirectorySeparatorChar.ToString()
				)) {
					configFilePath += System.IO.Path.DirectorySeparatorChar;
				}
				configFileName = System.IO.Path.Combine(
					System.Environment.GetFolderPath(
						System.Environment.SpecialFolder.LocalApplicationData
					),
					System.IO.Path.Combine(
						appSubfolder, (appName + ".xml")
					)
				);
				#endregion determine configuration file locations
			} catch {}
			// These side files are read here, before the XML document exists. Any failure inside
			// either call is swallowed and leaves the stores at their defaults.
			ReadInputHistory();
			ReadAppearanceSettings();
		}

		/// <summary>
		/// Creates the single instance on first access; every later call returns that same object.
		/// </summary>
		public static UserConfig Cfg {
			get {
				if (sCfg == null) {
					sCfg = new UserConfig();
				}
				return sCfg;
			}
		}

		/// <summary>
		/// Looks up localized strings from the DiskCatalogue.strings resources of this assembly.
		/// The record classes use it for provider labels.
		/// </summary>
		private static ResourceManager res =
			new ResourceManager(
				"DiskCatalogue.strings", typeof(UserConfig).Assembly
			);

		private static UserConfig sCfg = null;
		/// <summary>
		/// Created on first access and shared by all code that logs through UserConfig.
		/// </summary>
		public static Logger Log {
			get {
				if (sLog == null) {
					sLog = new Logger("App.log", "App");
				}
				return sLog;
			}
		}
		private static Logger sLog = null;

		public static System.Resources.ResourceManager Resources {
			get {
				return res;
			}
		}

		public static AppearanceSettings AppearanceSettings {
			get {
				return AppearanceSettings.Settings;
			}
		}


		public string ConfigFileName {
			get {
				return configFileName;
			}
		}

		public bool IsModified {
			get {
				return isModified;
			}
		}

		/// <summary>
		/// Creates an element in no namespace and appends it either as the document element (parent
		/// null) or under parentNode. It always marks the configuration modified, even before any
		/// value is set.
		/// </summary>
		private XmlElement AddElement(XmlDocument doc, string nodeName,
			XmlElement parentNode
		) {
			isModified = true;
			if (parentNode == null) {
				return doc.AppendChild(doc.CreateElement(nodeName, "")) as
					XmlElement;
			} else {
				return parentNode.AppendChild(doc.CreateElement(nodeName, "")) as
					XmlElement;
			}
		}
		

		/// <summary>
		/// Compares against the current text first, so writing the same value does not mark the
		/// configuration modified.
		/// </summary>
		private void SetElementValue(XmlElement elem, string val) {
			if (val != GetElementValue(elem)) {
				isModified = true;
				elem.InnerText = val;
			}
		}

		/// <summary>
		/// Never returns null: SafeToString gets String.Empty as its fallback.
		/// </summary>
		private string GetElementValue(XmlElement elem) {
			return MiscFunc.SafeToString(elem.InnerText, String.Empty);
		}

		/// <summary>
		/// Returns the first CDATA child's value and ignores plain text nodes; an element without
		/// CDATA yields String.Empty.
		/// </summary>
		private string GetChildCData(XmlElement parentNode) {
			foreach(XmlNode node in parentNode.ChildNodes) {
				if (node.NodeType == XmlNodeType.CDATA) {
					return node.Value;
				}
			}
			return String.Empty;
		}

		/// <summary>
		/// A node already detached from its parent is ignored and does not mark the configuration
		/// modified.
		/// </summary>
		private void DeleteNode(XmlNode node) {
			if (node.ParentNode != null) {
				node.ParentNode.RemoveChild(node);
				isModified = true;
			}
		}

		/// <summary>
		/// Marks the configuration modified unconditionally, unlike SetElementValue. It overwrites
		/// the first existing CDATA section, or appends a new one when none exists.
		/// </summary>
		private void SetChildCData(XmlElement parentNode, string val) {
			isModified = true;
			foreach(XmlNode node in parentNode.ChildNodes) {
				if (node.NodeType == XmlNodeType.CDATA) {
					node.Value = val;
					return;
				}
			}
			parentNode.AppendChild(
				parentNode.OwnerDocument.CreateCDataSection(val)
			);
		}

		/// <summary>
		/// Same change check as SetElementValue: the attribute is written and the flag raised only
		/// when the new value differs from the stored one.
		/// </summary>
		private void SetElementAttr(XmlElement elem, string attrName, 
			string val
		) {
			if (val != GetElementAttr(elem, attrName)) {
				isModified = true;
				elem.SetAttribute(attrName, val);
			}
		}

		/// <summary>
		/// A missing attribute comes back as String.Empty, because GetAttribute returns an empty
		/// string and SafeToString falls back to String.Empty.
		/// </summary>
		private string GetElementAttr(XmlElement elem, string attrName) {
			return MiscFunc.SafeToString(elem.GetAttribute(attrName), 
				String.Empty);
		}

		/// <summary>
		/// Folder name under the application base directory that DataProviders scans for add-in
		/// assemblies. The constants after it are the element and attribute names of the XML
		/// layout.
		/// </summary>
		public const string DATAPROVIDERS_FOLDER = "DataProviders";
		public const string ROOT_NODE_NAME = "DiskCatalogueConfiguration";
		public const string SECT_DATAPROVIDERS = "DataProviders";
		public const string SECT_FILTERS = "Filters";
		public const string SECT_APPSETTINGS = "AppSettings";
		public const string NODE_DATAPROVIDER = "DataProvider";
		public const string NODE_FILTER = "Filter";
		public const string NODE_ACTIVEDATAPROVIDER = "ActiveDataProvider";
		public const string NODE_ACTIVECONNECTION = "ActiveConnection";
		public const string ATTR_PROVIDER_ASM = "Assembly";
		public const string ATTR_PROVIDER_CLASS = "Class";
		public const string ATTR_PROVIDER_ISREMOTE = "Remote";
		public const string ATTR_PROVIDER_LABEL = "Label";
		public const string ATTR_PROVIDER_PROTOCOL = "Protocol";
		public const string ATTR_PROVIDER_HOST = "Host";
		public const string ATTR_PROVIDER_PORT = "Port";
		public const string ATTR_PROVIDER_IIS_DIR = "IISDir";
		public const string ATTR_PROVIDER_ISDISABLED = "Disabled";
		public const string ATTR_FILTER_ASM = "Assembly";
		public const string ATTR_FILTER_CLASS = "Class";
		public const string ATTR_FILTER_ISDISABLED = "Disabled";
		public const string NODE_USERELATIVEPATHS = "UseRelativePaths";
		public const string NODE_LASTLOGINNAME = "LastLoginName";
		public const string NODE_MAINFORM = "MainForm";
		public const string NODE_FILELIST = "FileList";
		public const string NODE_LOCALE = "Locale";
		public const string NODE_ITEMPROPSPAGES = "ItemInfoPages";
		public const string NODE_SEARCHPANE = "SearchPane";
		public const string NODE_DISKTREE = "DiskTree";
		public const string NODE_CREDENTIALS = "Credentials";
		public const string ATTR_ENABLED = "Enabled";
		public const string ATTR_TOOLBARVISIBLE = "ToolBarVisible";
		public const string ATTR_STATUSBARVISIBLE = "StatusBarVisible";
		public const string ATTR_NAME = "Name";
		public const string ATTR_LEFT = "Left";
		public const string ATTR_TOP = "Top";
		public const string ATTR_WIDTH = "Width";
		public const string ATTR_HEIGHT = "Height";
		public const string ATTR_MAXIMIZED = "Maximized";
		public const string ATTR_RESTOREPOS = "RestorePos";
		public const string ATTR_DISPLAYTRAYICON = "DisplayNotifyIcon";
		public const string ATTR_MINIMIZETOTRAY = "MinimizeToTray";
		public const string ATTR_ANIMATEWINDOWS = "AnimateWindows";
		public const string ATTR_ANIMATETIME = "AnimateTime";
		public const string ATTR_DBLCLICKACTION = "DblClickAction";
		public const string ATTR_ACTIVEPAGE = "ActivePage";
		public const string ATTR_ISFLOATING = "IsFloating";
		public const string ATTR_ISCOLLAPSED = "IsCollapsed";
		public const string ATTR_ISFILTERCOLLAPSED = "IsFilterCollapsed";
		public const string NODE_INSTALLATION = "Installation";
		public const string ATTR_DATE = "Date";

		/// <summary>
		/// Built once. The help file name is the assembly name with a .chm extension, and MiscFunc
		/// resolves it to a localized file.
		/// </summary>
		public static HelpProvider HelpProvider {
			get {
				if (sHelpProvider == null) {
					sHelpProvider = new HelpProvider();
					string helpName = System.IO.Path.ChangeExtension(
						typeof(UserConfig).Assembly.GetName().Name, ".chm"
					);
					sHelpProvider.HelpNamespace =
						MiscFunc.GetLocalizedFileName(helpName);
				}
				return sHelpProvider;
			}
		}

		/// <summary>
		/// Out values default to Topic and null, and any exception from the provider leaves those
		/// defaults in place.
		/// </summary>
		public static void GetHelpParamsFor(Control ctrl,
			out HelpNavigator navigator, out string keyword
		) {
			navigator = HelpNavigator.Topic;
			keyword = null;
			try {
				navigator = HelpProvider.GetHelpNavigator(ctrl);
				keyword = HelpProvider.GetHelpKeyword(ctrl);
			} catch (Exception) {
			}
		}

		/// <summary>
		/// A null control is ignored; otherwise help is switched on and the navigator and keyword
		/// are stored for that control.
		/// </summary>
		public static void EnableHelpFor(Control ctrl, HelpNavigator navigator,
			string keyword
		) {
			if (ctrl != null) {
				HelpProvider.SetShowHelp(ctrl, true);
				HelpProvider.SetHelpNavigator(ctrl, navigator);
				HelpProvider.SetHelpKeyword(ctrl, keyword);
			}
		}

		public static void DisableHelpFor(Control ctrl) {
			if (ctrl != null) {
				HelpProvider.SetShowHelp(ctrl, false);
			}
		}

		/// <summary>
		/// Uses whatever navigator and keyword were registered for ctrl. Failures are shown as an
		/// error over the active form instead of propagating.
		/// </summary>
		public static void ShowHelp(Control ctrl) {
			try {
				Help.ShowHelp(ctrl,
					HelpProvider.HelpNamespace,
					HelpProvider.GetHelpNavigator(ctrl),
					HelpProvider.GetHelpKeyword(ctrl)
				);
			} catch (Exception excp) {
				MiscFunc.ShowError(Form.ActiveForm, excp.Message, false);
			}
		}

		private static HelpProvider sHelpProvider = null;

		/// <summary>
		/// Ensures cfgRootElement is set. An empty document gets a new root element. Otherwise the
		/// root is taken if it has the expected name, or a child of that name is looked up under
		/// the existing root. If neither exists, such a child is added under whatever root the file
		/// had.
		/// </summary>
		private void NormalizeConfigStructure(XmlDocument doc) {
			if (doc.DocumentElement == null) {
				cfgRootElement = AddElement(doc, ROOT_NODE_NAME, null);
			} else {
				// On the document node, this name selects the document element only if it carries
				// that name.
				cfgRootElement = doc.SelectSingleNode(ROOT_NODE_NAME)
					as XmlElement;
				if (cfgRootElement == null) {
					cfgRootElement = doc.DocumentElement.SelectSingleNode(
						ROOT_NODE_NAME
					) as XmlElement;
				}
				if (cfgRootElement == null) {
					cfgRootElement = AddElement(doc, ROOT_NODE_NAME,
						doc.DocumentElement
					);
				}
			}
		}

		/// <summary>
		/// Used when isolated storage is off or failed. A missing file leaves the document empty,
		/// and load errors are swallowed for NormalizeConfigStructure to handle.
		/// </summary>
		private void ReadLocal() {
			try {
				if (File.Exists(ConfigFileName)) {
					xmlDoc.Load(ConfigFileName);
				}
			} catch {}
		}

		/// <summary>
		/// Runs only once, while xmlDoc is null. The store is per user, per assembly and roaming.
		/// Opening with FileMode.Open throws when the file does not exist yet, which sends control
		/// to the plain-file fallback.
		/// </summary>
		private void CreateDocument() {
			if (xmlDoc == null) {
				xmlDoc = new XmlDocument();
				try {
					if (useIsolatedStorage) {
						IsolatedStorageFile storage = 
							IsolatedStorageFile.GetStore(
								IsolatedStorageScope.User|
								IsolatedStorageScope.Assembly|
								IsolatedStorageScope.Roaming,
								null, null);
						try {
							IsolatedStorageFileStream isoStream =
								new IsolatedStorageFileStream(
									isoFileName, FileMode.Open, 
									FileAccess.Read, FileShare.None,
									storage
								);
							try {
								xmlDoc.Load(isoStream);
							} finally {
								isoStream.Close();
							}
						} finally {
							storage.Close();
						}
					} else {
						ReadLocal();
					}
				} catch {
					// Any isolated storage failure, including a missing file, falls back to the
					// plain file instead of leaving the document empty.
					ReadLocal();
				} finally {
					// Runs even when both reads failed, so RootElement is never null after
					// CreateDocument.
					NormalizeConfigStructure(xmlDoc);
				}
			}
		}

		/// <summary>
		/// Loads the document on first use; callers can assume a root element exists.
		/// </summary>
		private XmlElement RootElement {
			get {
				if (cfgRootElement == null) {
					CreateDocument();
				}
				return cfgRootElement;
			}
		}

		/// <summary>
		/// Reads history.dat from the subfolder of the isolated store, or from configFilePath when
		/// isolated storage is off. A missing file or read error leaves the history store as it
		/// was.
		/// </summary>
		private void ReadInputHistory() {
			try {
				if (useIsolatedStorage) {
					IsolatedStorageFile storage = 
						IsolatedStorageFile.GetStore(
							IsolatedStorageScope.User|
							IsolatedStorageScope.Assembly|
							IsolatedStorageScope.Roaming,
							null, null);
					try {
						IsolatedStorageFileStream isoStream =
							new IsolatedStorageFileStream(
								Path.Combine(isoDirectory, InputHistoryFileName),
								FileMode.Open,
								FileAccess.Read, FileShare.None,
								storage
							);
						try {
							HistoryTextBox.DefaultHistoryStore.ReadFrom(isoStream);
						} finally {
							isoStream.Close();
						}
					} finally {
						storage.Close();
					}
				} else {
					if (File.Exists(
						configFilePath + InputHistoryFileName
					)) {
						HistoryTextBox.DefaultHistoryStore.ReadFrom(
							configFilePath + InputHistoryFileName);
					}
				}
			} catch {}
		}

		/// <summary>
		/// Same pattern as ReadInputHistory for appearance.dat. Failures keep whatever appearance
		/// settings were already loaded.
		/// </summary>
		private void ReadAppearanceSettings() {
			try {
				if (useIsolatedStorage) {
					IsolatedStorageFile storage = 
						IsolatedStorageFile.GetStore(
							IsolatedStorageScope.User|
							IsolatedStorageScope.Assembly|
							IsolatedStorageScope.Roaming,
							null, null);
					try {
						IsolatedStorageFileStream isoStream =
							new IsolatedStorageFileStream(
								Path.Combine(isoDirectory, AppearanceSettingsFileName),
								FileMode.Open,
								FileAccess.Read, FileShare.None,
								storage
							);
						try {
							AppearanceSettings.ReadFrom(isoStream);
						} finally {
							isoStream.Close();
						}
					} finally {
						storage.Close();
					}
				} else {
					if (File.Exists(
						configFilePath + AppearanceSettingsFileName)) {
						AppearanceSettings.ReadFrom(
							configFilePath + AppearanceSettingsFileName);
					}
				}
			} catch {}
		}

		private const string InputHistoryFileName = "history.dat";
		private const string AppearanceSettingsFileName = "appearance.dat";

		/// <summary>
		/// Skips all writing unless the history store reports changes.
		/// </summary>
		private void WriteInputHistory() {
			try {
				if (HistoryTextBox.DefaultHistoryStore.IsModified) {
					if (useIsolatedStorage) {
						IsolatedStorageFile storage = 
							IsolatedStorageFile.GetStore(
								IsolatedStorageScope.User|
								IsolatedStorageScope.Assembly|
								IsolatedStorageScope.Roaming,
								null, null);
						try {
							IsolatedStorageFileStream isoStream =
								new IsolatedStorageFileStream(
									Path.Combine(isoDirectory, InputHistoryFileName),
									FileMode.OpenOrCreate,
									FileAccess.Write, FileShare.Read,
									storage
								);
							try {
								// OpenOrCreate does not truncate, so without this an older, longer
								// file would keep trailing bytes after the new content.
								isoStream.SetLength(0);
								HistoryTextBox.DefaultHistoryStore.WriteTo(isoStream);
								// Mirrors the history to the plain file as well; a failure here is
								// ignored and does not affect the isolated copy.
								try {
									HistoryTextBox.DefaultHistoryStore.WriteTo(
										configFilePath + InputHistoryFileName);
								} catch(Exception) {}
							} finally {
								isoStream.Close();
							}
						} finally {
							storage.Close();
						}
					} else {
						HistoryTextBox.DefaultHistoryStore.WriteTo(
							configFilePath + InputHistoryFileName);
					}
				}
			} catch {}
		}
		
		/// <summary>
		/// Unlike WriteInputHistory, this runs on every save, whether or not anything changed. It
		/// truncates the stream and mirrors to the plain file in the same way.
		/// </summary>
		private void WriteAppearanceSettings() {
			try {
				if (useIsolatedStorage) {
					IsolatedStorageFile storage = 
						IsolatedStorageFile.GetStore(
							IsolatedStorageScope.User|
							IsolatedStorageScope.Assembly|
							IsolatedStorageScope.Roaming,
							null, null);
					try {
						IsolatedStorageFileStream isoStream =
							new IsolatedStorageFileStream(
								Path.Combine(isoDirectory, AppearanceSettingsFileName),
								FileMode.OpenOrCreate,
								FileAccess.Write, FileShare.Read,
								storage
							);
						try {
							isoStream.SetLength(0);
							AppearanceSettings.WriteTo(isoStream);
							try {
								AppearanceSettings.WriteTo(
									configFilePath + AppearanceSettingsFileName);
							} catch(Exception) {}
						} finally {
							isoStream.Close();
						}
					} finally {
						storage.Close();
					}
				} else {
					AppearanceSettings.WriteTo(
						configFilePath + AppearanceSettingsFileName);
				}
			} catch {}
		}
		
		/// <summary>
		/// Loads the document on first use, the same way RootElement does.
		/// </summary>
		private XmlDocument Doc {
			get {
				if (xmlDoc == null) {
					CreateDocument();
				}
				return xmlDoc;
			}
		}

		/// <summary>
		/// Treats elemName as a relative XPath, so only a direct child with that name is found. If
		/// none exists, one is appended and the configuration is marked modified.
		/// </summary>
		private XmlElement AddElementIfNotExists(XmlElement parentElem, 
			string elemName
		) {
			XmlElement node = parentElem.SelectSingleNode(elemName) as XmlElement;
			if (node == null) {
				node = AddElement(Doc, elemName, parentElem);
			}
			return node;
		}

		/// <summary>
		/// Creates the section on first access, so merely reading a setting can add a section
		/// element and raise IsModified.
		/// </summary>
		private XmlElement GetConfigSection(string sectionPath) {
			return AddElementIfNotExists(RootElement, sectionPath); 
		}

		private XmlElement DataProvidersConfigSection {
			get {
				return GetConfigSection(SECT_DATAPROVIDERS);
			}
		}

		private XmlElement FiltersConfigSection {
			get {
				return GetConfigSection(SECT_FILTERS);
			}
		}

		private XmlElement AppSettingsConfigSection {
			get {
				return GetConfigSection(SECT_APPSETTINGS);
			}
		}

		/// <summary>
		/// Central registration rule: returns the list index of an accepted record, or -1 when it
		/// is rejected. Callers that created providerElement for this call delete it on -1.
		/// </summary>
		private int AddDataProvider(XmlElement providerElement, 
			DataProviderRecord rec
		) {
			int index = -1;
			// Contains relies on DataProviderRecord.Equals, which compares assembly file names,
			// not full paths. Two records pointing at X.dll in different folders therefore count
			// as the same provider.
			if (!DataProviders.Contains(rec)) {
				Log.trace("Adding provider asm `{0}`, class `{1}`",
					rec.AsmName, rec.ClassName
				);
				index = DataProviders.Add(rec);
				// Adds the assembly's folder to the probing path so it can be loaded later.
				// Unresolvable path names are ignored.
				try {
					MiscFunc.AppendPrivatePath(
						System.IO.Path.GetDirectoryName(
							System.IO.Path.GetFullPath(rec.AsmName)
						)
					);
				} catch (Exception) { // invalid pathname
				}
			} else if (!rec.IsRemoteProvider) {
				// A duplicate local provider replaces the stored one only if the stored assembly
				// path no longer exists and the new one does. For example, a stored C:\old\X.dll
				// that is gone is replaced by an existing DataProviders\X.dll.
				DataProviderRecord storedRec =
					DataProviders[DataProviders.IndexOf(rec)]
						as DataProviderRecord;
				if (!File.Exists(storedRec.AsmName)
					&& File.Exists(rec.AsmName)
				) {
					// Keeps the active provider pointing at the surviving path when it used the
					// path being replaced.
					if (ActiveDataProvider.AsmName == storedRec.AsmName) {
						ActiveDataProvider.AsmName = rec.AsmName;
					}
					Log.trace("Replacing provider asm `{0}`, class `{1}` with `{2}`",
						storedRec.AsmName, rec.ClassName, rec.AsmName
					);
					// The config string lives in the stored element's CDATA, so it is read before
					// Delete removes that element. It is copied onto the new record only if that
					// record has none of its own.
					string confString = storedRec.ConfigString;
					storedRec.Delete();
					index = DataProviders.Add(rec);
					if (rec.ConfigString == string.Empty) {
						rec.ConfigString = confString;
					}
				}
			}
			return index;
		}
			
		/// <summary>
		/// Wraps an element that is already in the document, used while loading the list.
		/// </summary>
		private int AddDataProvider(XmlElement providerElement) {
			DataProviderRecord rec = new DataProviderRecord(this, providerElement);
			return AddDataProvider(providerElement, rec);
		}

		/// <summary>
		/// Creates a fresh DataProvider element under the section for a record built elsewhere.
		/// </summary>
		private int AddDataProvider(DataProviderRecord dataProviderRecord) {
			XmlElement node = AddElement(Doc, NODE_DATAPROVIDER,
				DataProvidersConfigSection
			);
			return AddDataProvider(node, dataProviderRecord);
		}

		/// <summary>
		/// Builds the element and record first, because the record's properties write straight into
		/// that element. The element is removed again when the record is rejected.
		/// </summary>
		public int AddLocalDataProvider(string asmName, string className) {
			XmlElement node = AddElement(Doc, NODE_DATAPROVIDER,
				DataProvidersConfigSection
			);
			DataProviderRecord rec = new DataProviderRecord(this, node);
			rec.AsmName = asmName;
			rec.ClassName = className;
			rec.IsRemoteProvider = false;
			int index = AddDataProvider(node, rec);
			if (index < 0) {
				DeleteNode(node);
			}
			return index;
		}

		/// <summary>
		/// Fills every remote field before registration, because equality for remote records also
		/// compares protocol, host, port and virtual directory.
		/// </summary>
		public int AddRemoteDataProvider(string asmName, string className,
			string protocol, string host, int port, string virtDir, 
			string remoteLabel
		) {
			XmlElement node = AddElement(Doc, NODE_DATAPROVIDER,
				DataProvidersConfigSection
			);
			DataProviderRecord rec = new DataProviderRecord(this, node);
			rec.AsmName = asmName;
			rec.ClassName = className;
			rec.RemoteProtocol = protocol;
			rec.RemoteHost = host;
			rec.RemotePort = port;
			rec.RemoteIISDir = virtDir;
			rec.IsRemoteProvider = true;
			rec.RemoteLabel = remoteLabel;
			return AddDataProvider(node, rec);
		}

		/// <summary>
		/// Loads once. First the DataProvider elements from the document, then every exported type
		/// implementing IDataAccessor in the add-in folder. Duplicates are filtered by
		/// AddDataProvider.
		/// </summary>
		private ArrayList DataProviders {
			get {
				if (dataProviders == null) {
					// Assigned before loading starts, because AddDataProvider and
					// AddLocalDataProvider read DataProviders again. A non-null field stops that
					// nested call from reloading.
					dataProviders = dataProviders == null
						? new ArrayList() : dataProviders;
					XmlElement sect = DataProvidersConfigSection;
					XmlNodeList nodes;
					if (sect != null) {
						nodes = sect.SelectNodes(NODE_DATAPROVIDER);
						if (nodes != null && nodes.Count > 0) {
							foreach (XmlElement providerElem in nodes) {
								AddDataProvider(providerElem);
							}
						}
					}

					string addonPath = AppDomain.CurrentDomain.BaseDirectory
						+ DATAPROVIDERS_FOLDER;
					if (Directory.Exists(addonPath)) {
						DirectoryInfo addonsDir = new DirectoryInfo(addonPath);
						MiscFunc.AppendPrivatePath(addonPath);
						DirectoryInfo assemblyDir = new DirectoryInfo(addonPath);
						FileInfo[] dlls = addonsDir.GetFiles("*.dll");
						if (dlls != null) {
							foreach (FileInfo dll in dlls) {
								AssemblyName assemblyName = new AssemblyName();
								assemblyName.CodeBase = dll.FullName;
								try {
									// Loads each DLL by code base. A file that cannot be loaded or
									// inspected is logged and skipped, so one bad add-in does not
									// stop the scan.
									Assembly assembly = AppDomain.CurrentDomain.Load(assemblyName);
									Type[] types = assembly.GetExportedTypes();
									foreach (Type type in types) {
										// Matches the interface by its full name, ignoring case,
										// rather than by type identity.
										Type iface = type.GetInterface(
											typeof(IDataAccessor).ToString(), true);
										if (iface != null) {
											// Registers the add-in with a relative path. An add-in
											// already in the document matches by file name and
											// class, so AddLocalDataProvider rejects it and
											// removes its temporary element.
											string asmPath = MiscFunc.GetRelativePath(dll.FullName);
											AddLocalDataProvider(asmPath,
												type.ToString());
										}
									}
								} catch (Exception loadExcp) {
									Log.error(loadExcp);
								}
							}
						}
					}
				}
				return dataProviders;
			}
		}

		public int DataProviderCount {
			get {
				return DataProviders.Count;
			}
		}

		/// <summary>
		/// Returns null for an out-of-range index instead of throwing.
		/// </summary>
		public DataProviderRecord GetProvider(int index) {
			DataProviderRecord rec = null;
			if (index >= 0 && index < DataProviderCount) {
				rec = DataProviders[index] as DataProviderRecord;
			}
			return rec;
		}

		/// <summary>
		/// Lives inside the DataProviders section, but SelectNodes on DataProvider does not pick it
		/// up, because the element names differ.
		/// </summary>
		private XmlElement ActiveDataProviderElement {
			get {
				return AddElementIfNotExists(DataProvidersConfigSection,
					NODE_ACTIVEDATAPROVIDER
				);
			}
		}

		/// <summary>
		/// Built on first access from its own element. If it is local and its assembly path no
		/// longer exists, the path is taken from the registered provider with the same file name
		/// and class.
		/// </summary>
		public DataProviderRecord ActiveDataProvider {
			get {
				if (activeDataProvider == null) {
					activeDataProvider = new DataProviderRecord(this,
						ActiveDataProviderElement);
					if (!activeDataProvider.IsRemoteProvider 
						&& !File.Exists(activeDataProvider.AsmName) 
						&& DataProviders.Contains(activeDataProvider)
					) {
						DataProviderRecord found = 
							DataProviders[
								DataProviders.IndexOf(activeDataProvider)] 
							as DataProviderRecord;
						activeDataProvider.AsmName = found.AsmName;
					}
				}
				return activeDataProvider;
			}
			// Copies the fields of value through AssignFrom, so later changes to value do not
			// reach the active record.
			set {
				if (activeDataProvider == null) {
					activeDataProvider = new DataProviderRecord(this,
						ActiveDataProviderElement);
				}
				activeDataProvider.AssignFrom(value);
			}
		}

		private XmlElement ActiveConnectionElement {
			get {
				return AddElementIfNotExists(ActiveDataProviderElement,
					NODE_ACTIVECONNECTION);
			}
		}

		/// <summary>
		/// Stored as Base64 of the encrypted text. If decoding or decryption fails, the raw element
		/// text is returned as it is.
		/// </summary>
		public string ActiveConnectionString {
			get {
				string val = GetElementValue(ActiveConnectionElement);
				try {
					val = MiscFunc.DecryptString(
							Convert.FromBase64String(val)
						);
				} catch (Exception) {
				}
				return val;
			}
			set {
				SetElementValue(ActiveConnectionElement,
					Convert.ToBase64String(
						MiscFunc.EncryptString(value)
					)
				);
			}
		}
		
		/// <summary>
		/// Same scheme as AddLocalDataProvider: the element is created first and removed again when
		/// an equal filter already exists.
		/// </summary>
		public int AddFilter(string asmName, string className) {
			XmlElement node = AddElement(Doc, NODE_FILTER,
				FiltersConfigSection
			);
			FilterRecord rec = new FilterRecord(this, node);
			rec.FilterAsm = asmName;
			rec.ClassName = className;
			rec.IsDisabled = false;
			int index = AddFilter(node, rec);
			if (index < 0) {
				DeleteNode(node);
			}
			return index;
		}

		/// <summary>
		/// Accepts the record only if no filter has the same assembly and class. Filters is read
		/// first so the filters field is loaded before the direct Add.
		/// </summary>
		private int AddFilter(XmlElement filterElement, FilterRecord rec) {
			int index = -1;
			if (!Filters.Contains(rec)) {
				Log.trace("Adding filter `{0}`, class: `{1}`",
					rec.FilterAsm, rec.ClassName
				);
				index = filters.Add(rec);
			}
			return index;
		}
			
		private int AddFilter(FilterRecord filterRecord) {
			XmlElement node = AddElement(Doc, NODE_FILTER,
				FiltersConfigSection
			);
			return AddFilter(node, filterRecord);
		}

		private int AddFilter(XmlElement filterElement) {
			FilterRecord rec = new FilterRecord(this, filterElement);
			return AddFilter(filterElement, rec);
		}

		/// <summary>
		/// Loads the Filter elements once, assigning the list before the loop so nested AddFilter
		/// calls find it.
		/// </summary>
		private ArrayList Filters {
			get {
				if (filters == null) {
					filters = filters == null ? new ArrayList()
						: filters;
					XmlElement sect = FiltersConfigSection;
					if (sect != null) {
						XmlNodeList nodes = 
							sect.SelectNodes(NODE_FILTER);
						if (nodes != null && nodes.Count > 0) {
							foreach(XmlElement filterElem in nodes) {
								AddFilter(filterElem);
							}
						}
					}
				}
				return filters;
			}
		}

		/// <summary>
		/// Linear search using exact string comparison of both assembly and class, unlike provider
		/// equality, which compares file names only.
		/// </summary>
		private int GetFilterRecordIndex(string asmName, string className) {
			int index = 0;
			foreach(FilterRecord filter in Filters) {
				if (filter.FilterAsm == asmName &&
					filter.ClassName == className) {
					return index;
				}
				index++;
			}
			return -1;
		}

		/// <summary>
		/// Finds a filter or registers a new one. It returns null only when registration is
		/// rejected.
		/// </summary>
		public FilterRecord GetFilterConfig(string asmName, string className) {
			int index = GetFilterRecordIndex(asmName, className);
			if (index < 0) {
				index = AddFilter(asmName, className);
			}
			if (index > -1) {
				return Filters[index] as FilterRecord;
			}
			return null;
		}

		/// <summary>
		/// Reads without creating the child element, so the default is returned when the element is
		/// missing. The default is passed as an object and converted with ToString. A default of
		/// true becomes True, which Str2BoolDef then parses.
		/// </summary>
		private string GetAttrIfExists(XmlElement parentElem, string elemName, 
			string attrName, object defaultValue
		) {
			string val = defaultValue.ToString();
			XmlElement node = parentElem.SelectSingleNode(elemName) as
				XmlElement;
			if (node != null) {
				val = MiscFunc.SafeToString(
					GetElementAttr(node, attrName), defaultValue.ToString()
				);
			}
			return val;
		}

		/// <summary>
		/// Creates the child element on demand and stores the value's ToString form. Bools become
		/// True or False and ints become plain digits.
		/// </summary>
		private void CreateAndSetAttr(XmlElement parentElem, string elemName,
			string attrName, object val
		) {
			XmlElement node = AddElementIfNotExists(parentElem, elemName); 
			SetElementAttr(node, attrName, val.ToString());
		}

		/// <summary>
		/// Default true applies when the element or attribute is absent.
		/// </summary>
		public bool UseRelativePaths {
			get {
				return MiscFunc.Str2BoolDef(GetAttrIfExists(AppSettingsConfigSection,
					NODE_USERELATIVEPATHS, ATTR_ENABLED, true),
					true
				);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_USERELATIVEPATHS, ATTR_ENABLED, value
				);
			}
		}

		/// <summary>
		/// Empty string when no login has been stored.
		/// </summary>
		public string LastLoginName {
			get {
				string buf = GetAttrIfExists(AppSettingsConfigSection,
					NODE_LASTLOGINNAME, ATTR_NAME, String.Empty);
				return buf;
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_LASTLOGINNAME, ATTR_NAME, value
				);
			}
		}

		/// <summary>
		/// Date of the first run (yyyy-MM-dd), kept for fLc.InsDT; empty until then.
		/// </summary>
		public string InstallDate {
			// Returns and stores the text as given; the format is not checked here.
			get {
				return GetAttrIfExists(AppSettingsConfigSection,
					NODE_INSTALLATION, ATTR_DATE, String.Empty);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_INSTALLATION, ATTR_DATE, value);
			}
		}

		/// <summary>
		/// Reads the main form's stored position and size (defaults 0,0,640,450), then fits them to
		/// the primary screen. Example: Left -20 is shifted to 0. Left 500 with Width 800 exceeds a
		/// 1024-wide working area, so Width becomes 524.
		/// </summary>
		public Rectangle MainFormBounds {
			get {
				Rectangle r = new Rectangle(
					MiscFunc.Str2IntDef(GetAttrIfExists(AppSettingsConfigSection,
						NODE_MAINFORM, ATTR_LEFT, 0), 0),
					MiscFunc.Str2IntDef(GetAttrIfExists(AppSettingsConfigSection,
						NODE_MAINFORM, ATTR_TOP, 0), 0),
					MiscFunc.Str2IntDef(GetAttrIfExists(AppSettingsConfigSection,
						NODE_MAINFORM, ATTR_WIDTH, 640), 640),
					MiscFunc.Str2IntDef(GetAttrIfExists(AppSettingsConfigSection,
						NODE_MAINFORM, ATTR_HEIGHT, 450), 450)
				);
				if (r.Left < 0) {
					r.Offset(-r.Left, 0);
				}
				if (r.Top < 0) {
					r.Offset(0, -r.Top);
				}
				// Compares against the working area's width and height only, treating its origin
				// as 0,0.
				Rectangle wa = Screen.PrimaryScreen.WorkingArea;
				if (r.Width + r.Left > wa.Width) {
					r.Width = wa.Width - r.Left;
				}
				if (r.Height + r.Top > wa.Height) {
					r.Height = wa.Height - r.Top;
				}
				return r;
			}
			// Writes the four attributes separately; each write marks the configuration modified
			// only if its value changed.
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_LEFT, value.Left
				);
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_TOP, value.Top
				);
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_WIDTH, value.Width
				);
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_HEIGHT, value.Height
				);
			}
		}

		/// <summary>
		/// This and the following window flags all live as attributes of the single MainForm
		/// element, each with its own default when absent.
		/// </summary>
		public bool MainFormMaximized {
			get {
				return MiscFunc.Str2BoolDef(GetAttrIfExists(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_MAXIMIZED, false), false);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_MAXIMIZED, value
				);
			}
		}

		public bool SaveMainFormPos {
			get {
				return MiscFunc.Str2BoolDef(GetAttrIfExists(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_RESTOREPOS, false), false);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_RESTOREPOS, value
				);
			}
		}

		public bool DisplayNotifyIcon {
			get {
				return MiscFunc.Str2BoolDef(GetAttrIfExists(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_DISPLAYTRAYICON, false), false);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_DISPLAYTRAYICON, value
				);
			}
		}

		public bool MinimizeToTray {
			get {
				return MiscFunc.Str2BoolDef(GetAttrIfExists(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_MINIMIZETOTRAY, false), false);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_MINIMIZETOTRAY, value
				);
			}
		}

		public bool EnableWindowAnimation {
			get {
				return MiscFunc.Str2BoolDef(GetAttrIfExists(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_ANIMATEWINDOWS, false), false);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_ANIMATEWINDOWS, value
				);
			}
		}

		/// <summary>
		/// Default 200 when the attribute is missing or not a number.
		/// </summary>
		public int WindowAnimationTime {
			get {
				return MiscFunc.Str2IntDef(GetAttrIfExists(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_ANIMATETIME, 200), 200);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_ANIMATETIME, value
				);
			}
		}

		/// <summary>
		/// Toolbar and status bar default to visible.
		/// </summary>
		public bool IsToolBarVisible {
			get {
				return MiscFunc.Str2BoolDef(
					GetAttrIfExists(AppSettingsConfigSection,
						NODE_MAINFORM, ATTR_TOOLBARVISIBLE, true
					), true
				);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_TOOLBARVISIBLE, value
				);
			}
		}

		public bool IsStatusBarVisible {
			get {
				return MiscFunc.Str2BoolDef(
					GetAttrIfExists(AppSettingsConfigSection,
						NODE_MAINFORM, ATTR_STATUSBARVISIBLE, true
					), true
				);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_MAINFORM, ATTR_STATUSBARVISIBLE, value
				);
			}
		}

		/// <summary>
		/// Not configurable: always returns the class constant 999.
		/// </summary>
		public int MaxSearchRecords {
			get {
				return defMaxSearchRecords;
			}
		}
		
		
		/// <summary>
		/// Stored as its integer value, so the order of members must not change; Open is 2 and is
		/// the default.
		/// </summary>
		public enum DblClickAction {
			None, DisplayProperties, Open, DisplayCustomAttributes
		}
		
		/// <summary>
		/// Casts the stored integer directly, so any number read from the file becomes an enum
		/// value, even one without a named member.
		/// </summary>
		public DblClickAction FileDoubleClickAction {
			get {
				return (DblClickAction)
					MiscFunc.Str2IntDef(GetAttrIfExists(AppSettingsConfigSection,
						NODE_FILELIST, ATTR_DBLCLICKACTION, 
						(int)DblClickAction.Open), (int)DblClickAction.Open);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_FILELIST, ATTR_DBLCLICKACTION,	(int)value);
			}
		}
		
		/// <summary>
		/// Defaults to the invariant culture's name when nothing is stored.
		/// </summary>
		public string UILanguage {
			get {
				return GetAttrIfExists(AppSettingsConfigSection,
					NODE_LOCALE, ATTR_NAME, CultureInfo.InvariantCulture.Name);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_LOCALE, ATTR_NAME, value);
			}
		}
		
		/// <summary>
		/// Active tab index for the item information pages, 0 when absent.
		/// </summary>
		public int ItemPropsActivePage {
			get {
				return MiscFunc.Str2IntDef(
					GetAttrIfExists(AppSettingsConfigSection,
						NODE_ITEMPROPSPAGES, ATTR_ACTIVEPAGE, 0), 0);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_ITEMPROPSPAGES, ATTR_ACTIVEPAGE, value);
			}
		}

		public bool IsItemPropsFloating {
			get {
				return MiscFunc.Str2BoolDef(
					GetAttrIfExists(AppSettingsConfigSection,
						NODE_ITEMPROPSPAGES, ATTR_ISFLOATING, true
					), true
				);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_ITEMPROPSPAGES, ATTR_ISFLOATING, value);
			}
		}

		public int ItemPropsWidth {
			get {
				return MiscFunc.Str2IntDef(
					GetAttrIfExists(AppSettingsConfigSection,
						NODE_ITEMPROPSPAGES, ATTR_WIDTH, 150), 150);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_ITEMPROPSPAGES, ATTR_WIDTH, value);
			}
		}

		public bool IsSearchPaneFloating {
			get {
				return MiscFunc.Str2BoolDef(
					GetAttrIfExists(AppSettingsConfigSection,
						NODE_SEARCHPANE, ATTR_ISFLOATING, true
					), true
				);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_SEARCHPANE, ATTR_ISFLOATING, value);
			}
		}

		/// <summary>
		/// The height is kept in the Width attribute of the SearchPane element, so the file uses
		/// that attribute name for this value.
		/// </summary>
		public int SearchPaneHeight {
			get {
				return MiscFunc.Str2IntDef(
					GetAttrIfExists(AppSettingsConfigSection,
						NODE_SEARCHPANE, ATTR_WIDTH, 150), 150);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_SEARCHPANE, ATTR_WIDTH, value);
			}
		}

		/// <summary>
		/// Default width 200 when absent.
		/// </summary>
		public int DiskTreeWidth {
			get {
				return MiscFunc.Str2IntDef(
					GetAttrIfExists(AppSettingsConfigSection,
						NODE_DISKTREE, ATTR_WIDTH, 200), 200);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_DISKTREE, ATTR_WIDTH, value);
			}
		}

		/// <summary>
		/// Defaults to collapsed when nothing is stored.
		/// </summary>
		public bool IsDiskFilterCollapsed {
			get {
				return MiscFunc.Str2BoolDef(
					GetAttrIfExists(AppSettingsConfigSection,
						NODE_DISKTREE, ATTR_ISFILTERCOLLAPSED, true
					), true
				);
			}
			set {
				CreateAndSetAttr(AppSettingsConfigSection,
					NODE_DISKTREE, ATTR_ISFILTERCOLLAPSED, value);
			}
		}
		
		/// <summary>
		/// Creates the target folder first, because Save fails if the local application data
		/// subfolder does not exist.
		/// </summary>
		private void SaveLocal() {
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(
				System.IO.Path.GetFullPath(configFileName)));
			Doc.Save(ConfigFileName);
		}

		/// <summary>
		/// Writes the XML only when IsModified is set. With isolated storage, it creates the store
		/// folder if needed, truncates and rewrites the file, and mirrors it to disk ignoring
		/// mirror errors. The side files are written on every call, even when the XML is unchanged.
		/// </summary>
		public void SaveConfig() {
			if (IsModified) {
				if (useIsolatedStorage) {
					IsolatedStorageFile storage = 
						IsolatedStorageFile.GetStore(
							IsolatedStorageScope.User|
							IsolatedStorageScope.Assembly|
							IsolatedStorageScope.Roaming,
							null, null);
					try {
						// GetDirectoryNames returns no entry when the folder is missing; the file
						// stream cannot be created inside a folder that does not exist.
						if (storage.GetDirectoryNames(isoDirectory).Length == 0) {
							storage.CreateDirectory(isoDirectory);
						}
						IsolatedStorageFileStream isoStream =
							new IsolatedStorageFileStream(
								isoFileName,
								FileMode.OpenOrCreate, 
								FileAccess.Write, FileShare.Read,
								storage
							);
						try {
							isoStream.SetLength(0);
							Doc.Save(isoStream);
							try {
								SaveLocal();
							} catch (Exception) {
							}
						} finally {
							isoStream.Close();
						}
					} finally {
						storage.Close();
					}
				} else {
					SaveLocal();
				}
				// Reached only if no exception escaped the write above, so a failed save leaves
				// the flag set.
				isModified = false;
			}
			WriteInputHistory();
			WriteAppearanceSettings();
		}

		/// <summary>
		/// Wraps one provider element. Every property reads or writes attributes through the owning
		/// UserConfig, so changes go straight into the document and mark it modified. Only the
		/// credentials array is cached.
		/// </summary>
		public sealed class DataProviderRecord {
			internal NetworkCredential credentialsUsed = null;
			private UserConfig config = null;
			private XmlElement parentNode = null;
			private bool isDeleted = false;

			internal DataProviderRecord(UserConfig config, XmlElement parentNode) {
				this.config = config;
				this.parentNode = parentNode;
			}

			/// <summary>
			/// Requires an assembly and class. Remote records also need a protocol, a host and a
			/// positive port; local records need a valid file name.
			/// </summary>
			public bool HasNecessaryInfo {
				get {
					bool rc = false;
					rc = AsmName.Length > 0 && ClassName.Length > 0;
					if (rc) {
						if (IsRemoteProvider) {
							rc = RemoteProtocol.Length > 0 
								&& RemoteHost.Length > 0 
								&& RemotePort > 0;
						} else {
							rc = MiscFunc.IsValidFileName(AsmName);
						}
					}
					return rc;
				}
			}

			/// <summary>
			/// Copies field by field into this record's own element. A local source clears the
			/// remote fields and the disabled flag. A remote source copies the credentials, then
			/// saves them or deletes the credentials element.
			/// </summary>
			internal void AssignFrom(DataProviderRecord src) {
				AsmName = src.AsmName;
				ClassName = src.ClassName;
				ConfigString = src.ConfigString;
				IsRemoteProvider = src.IsRemoteProvider;
				if (IsRemoteProvider) {
					RemoteProtocol = src.RemoteProtocol;
					RemoteHost = src.RemoteHost;
					RemotePort = src.RemotePort;
					RemoteIISDir = src.RemoteIISDir;
					IsDisabled = src.IsDisabled;
					// Reads the source's cached array, not the Credentials property. Credentials
					// are copied only when the source has already read or set them; otherwise this
					// record's credentials element is deleted.
					if (src.credentials != null) {
						credentials = (string[]) src.credentials.Clone();
						SaveCredentials();
					} else {
						credentials = null;
						DeleteCredentials();
					}
				} else {
					RemoteProtocol = RemoteHost = RemoteIISDir = string.Empty;
					RemotePort = 0;
					IsDisabled = false;
				}
			}

			public override int GetHashCode() {
				return base.GetHashCode();
			}
			
			/// <summary>
			/// Two records are equal when their assembly file names (without folders) and class
			/// names match. If this record is remote, protocol, host, port and virtual directory
			/// must also match; the label is never compared.
			/// </summary>
			public override bool Equals(object obj) {
				bool rc = obj != null && obj is DataProviderRecord;
				if (rc) {
					string normAsmName1 = Path.GetFileName(AsmName);
					string normAsmName2 =
						Path.GetFileName((obj as DataProviderRecord).AsmName);
					rc = normAsmName1 == normAsmName2 &&
						(obj as DataProviderRecord).ClassName == ClassName;
					if (rc && IsRemoteProvider) {
						rc = ((obj as DataProviderRecord).RemoteProtocol ==
								RemoteProtocol) &&
							((obj as DataProviderRecord).RemoteHost ==
								RemoteHost) &&
							((obj as DataProviderRecord).RemotePort ==
								RemotePort) &&
							((obj as DataProviderRecord).RemoteIISDir ==
								RemoteIISDir);
					}
				}
				return rc;
			}

			/// <summary>
			/// Same file-name-only comparison as Equals, against loose values instead of a record.
			/// </summary>
			public bool EqualsLocal(string asmName, string className) {
				string normAsmName1 = Path.GetFileName(AsmName);
				string normAsmName2 = Path.GetFileName(asmName);
				return normAsmName1 == normAsmName2 &&
					className == ClassName;
			}
	
			/// <summary>
			/// Compares every remote field as well, whether or not this record is marked remote.
			/// </summary>
			public bool EqualsRemote(string asmName, string className,
				string remoteProtocol, string remoteHost, int remotePort,
				string remoteIISDir
			) {
				string normAsmName1 = Path.GetFileName(AsmName);
				string normAsmName2 = Path.GetFileName(asmName);
				return normAsmName1 == normAsmName2 &&
					className == ClassName &&
					remoteProtocol == RemoteProtocol &&
					remoteHost == RemoteHost &&
					remotePort == RemotePort &&
					remoteIISDir == RemoteIISDir;
			}

			/// <summary>
			/// Empty when no owner is set; otherwise the live attribute value.
			/// </summary>
			public string AsmName {
				get {
					if (config != null) {
						return config.GetElementAttr(parentNode,
							ATTR_PROVIDER_ASM);
					}
					return string.Empty;
				}
				set {
					if (config != null) {
						config.SetElementAttr(parentNode,
							ATTR_PROVIDER_ASM, value);
					}
				}
			}

			public string ClassName {
				get {
					if (config != null) {
						return config.GetElementAttr(parentNode,
							ATTR_PROVIDER_CLASS);
					}
					return string.Empty;
				}
				set {
					if (config != null) {
						config.SetElementAttr(parentNode,
							ATTR_PROVIDER_CLASS, value);
					}
				}
			}

			/// <summary>
			/// Stored as True or False by bool.ToString; a missing or unreadable value means local.
			/// </summary>
			public bool IsRemoteProvider {
				get {
					return (config != null) &&
						MiscFunc.Str2BoolDef(config.GetElementAttr(parentNode,
							ATTR_PROVIDER_ISREMOTE), false);
				}
				set {
					if (config != null) {
						config.SetElementAttr(parentNode,
							ATTR_PROVIDER_ISREMOTE, value.ToString());
					}
				}
			}

			/// <summary>
			/// Falls back to a localized placeholder when no label is stored, so the getter never
			/// returns an empty string.
			/// </summary>
			public string RemoteLabel {
				get {
					string rc = (config == null) ? string.Empty :
						config.GetElementAttr(parentNode,
							ATTR_PROVIDER_LABEL);
					if (rc.Length == 0) {
						rc = UserConfig.Resources.GetString("DataProviderRecord.EmptyRemoteLabel");
					}
					return rc;
				}
				set {
					if (config != null) {
						config.SetElementAttr(parentNode,
							ATTR_PROVIDER_LABEL, value);
					}
				}
			}

			public string RemoteProtocol {
				get {
					if (config != null) {
						return config.GetElementAttr(parentNode,
							ATTR_PROVIDER_PROTOCOL);
					}
					return string.Empty;
				}
				set {
					if (config != null) {
						config.SetElementAttr(parentNode,
							ATTR_PROVIDER_PROTOCOL, value);
					}
				}
			}

			public string RemoteHost {
				get {
					if (config != null) {
						return config.GetElementAttr(parentNode,
							ATTR_PROVIDER_HOST);
					}
					return string.Empty;
				}
				set {
					if (config != null) {
						config.SetElementAttr(parentNode,
							ATTR_PROVIDER_HOST, value);
					}
				}
			}

			/// <summary>
			/// Stored as text; a missing or non-numeric value reads as 0.
			/// </summary>
			public int RemotePort {
				get {
					if (config != null) {
						return MiscFunc.Str2IntDef(
							config.GetElementAttr(parentNode,
							ATTR_PROVIDER_PORT), 0);
					}
					return 0;
				}
				set {
					if (config != null) {
						config.SetElementAttr(parentNode,
							ATTR_PROVIDER_PORT, value.ToString());
					}
				}
			}

			public string RemoteIISDir {
				get {
					if (config != null) {
						return config.GetElementAttr(parentNode,
							ATTR_PROVIDER_IIS_DIR);
					}
					return string.Empty;
				}
				set {
					if (config != null) {
						config.SetElementAttr(parentNode,
							ATTR_PROVIDER_IIS_DIR, value);
					}
				}
			}

			public string RemoteURI {
				get {
					return MiscFunc.FormatURI(RemoteProtocol, RemoteHost,
						RemotePort, RemoteIISDir);
				}
			}

			/// <summary>
			/// Combines the label and the formatted URI through a localized format string.
			/// </summary>
			public string RemoteProviderLabel {
				get {
					return string.Format(UserConfig.Resources.GetString("DataProviderRecord.FullRemoteLabel"),
						RemoteLabel, RemoteURI);
				}
			}

			/// <summary>
			/// A record without an owner counts as disabled.
			/// </summary>
			public bool IsDisabled {
				get {
					return (config == null) ||
						MiscFunc.Str2BoolDef(
						config.GetElementAttr(parentNode,
							ATTR_PROVIDER_ISDISABLED), false);
				}
				set {
					if (config != null) {
						config.SetElementAttr(parentNode,
							ATTR_PROVIDER_ISDISABLED, value.ToString());
					}
				}
			}

			/// <summary>
			/// Decrypts the Credentials CDATA and splits it into chunks of 65 characters, one per
			/// slot, stripping the padding. For example, 260 characters give four items. Shorter or
			/// missing data leaves the remaining slots empty. Reading creates the Credentials
			/// element if it is absent.
			/// </summary>
			private void ReadCredentials() {
				if (credentials == null) {
					credentials = new string[4];
					XmlElement credentialsNode = 
						config.AddElementIfNotExists(parentNode,
							UserConfig.NODE_CREDENTIALS);
					string val = config.GetChildCData(credentialsNode);
					try {
						val = MiscFunc.DecryptString(
								Convert.FromBase64String(val)
							);
					} catch (Exception) {
					}
					int i, j;
					// Stops after four items or at the end of the text; the last chunk may be
					// shorter than 65.
					for(i = 0, j = 0; j < val.Length && i <= 3; j += CredentialsChunkLength) {
						string sub = 
							val.Substring(j,
								Math.Min(CredentialsChunkLength,
									val.Length - j));
						// Removes the padding characters (code 1) that SaveCredentials appends to
						// each item.
						string item = sub.TrimEnd('\x01');
						credentials[i++] = item;
					}
					for(int k = 0; k < credentials.Length; k++) {
						if (credentials[k] == null) {
							credentials[k] = string.Empty;
						}
					}
				}
			}

			/// <summary>
			/// Fetches the element by creating it if needed, then removes it, so the net result is
			/// no Credentials element.
			/// </summary>
			private void DeleteCredentials() {
				XmlElement credentialsNode = 
					config.AddElementIfNotExists(parentNode,
						UserConfig.NODE_CREDENTIALS);
				config.DeleteNode(credentialsNode);
			}

			/// <summary>
			/// Pads each item to 65 characters with code 1, concatenates them in slot order, then
			/// encrypts, Base64-encodes and stores the result as CDATA. Reading splits at fixed
			/// 65-character boundaries, so each item is expected to stay within that length.
			/// </summary>
			private void SaveCredentials() {
				if (credentials != null) {
					string val = string.Empty;
					foreach (string item in credentials) {
						val += item.PadRight(CredentialsChunkLength, '\x01');
					}
					{
						XmlElement credentialsNode =
							config.AddElementIfNotExists(parentNode,
								UserConfig.NODE_CREDENTIALS);
						config.SetChildCData(credentialsNode,
							Convert.ToBase64String(
								MiscFunc.EncryptString(val)
							)
						);
					}
				}
			}

			private const int CredentialsChunkLength = 65;

			private string[] credentials = null;

			/// <summary>
			/// Loads from the document on first access and then returns the cached array. Writes
			/// into it reach the document only through SaveCredentials.
			/// </summary>
			private string[] Credentials {
				get {
					ReadCredentials();
					return credentials;
				}
			}

			public string RemoteServerLogin {
				get {
					return Credentials[LoginIndex];
				}
			}

			public string RemoteServerPassword {
				get {
					return Credentials[PasswordIndex];
				}
			}

			public string RemoteServerDomain {
				get {
					return Credentials[DomainIndex];
				}
			}

			public bool RemoteRememberPassword {
				get {
					return MiscFunc.Str2BoolDef(
						Credentials[RememberPasswordIndex], false);
				}
			}

			/// <summary>
			/// Returns true only when a login is stored; the out values are filled in either case.
			/// </summary>
			public bool GetCredentials(out string remoteLogin, 
				out string remoteDomain, out string remotePassword,
				out bool remoteRememberPassword
			) {
				remoteLogin = Credentials[LoginIndex];
				remoteDomain  = Credentials[DomainIndex];
				remotePassword = Credentials[PasswordIndex];
				remoteRememberPassword = MiscFunc.Str2BoolDef(
					Credentials[RememberPasswordIndex], false);
				return remoteLogin.Length > 0;
			}

			/// <summary>
			/// Stores the password only when it is to be remembered; otherwise its slot is cleared.
			/// The array is then written back at once.
			/// </summary>
			public void SetCredentials(string remoteLogin, string remoteDomain,
				string remotePassword, bool remoteRememberPassword
			) {
				Credentials[LoginIndex] = remoteLogin;
				if (remoteRememberPassword) {
					Credentials[PasswordIndex] = remotePassword;
				} else {
					Credentials[PasswordIndex] = string.Empty;
				}
				Credentials[DomainIndex] = remoteDomain;
				Credentials[RememberPasswordIndex] = 
					remoteRememberPassword.ToString();
				SaveCredentials();
			}

			/// <summary>
			/// Provider settings kept as encrypted Base64 CDATA on the provider element. When
			/// decoding or decryption fails, the raw CDATA is returned.
			/// </summary>
			public string ConfigString {
				get {
					string val = config.GetChildCData(parentNode);
					try {
						val = MiscFunc.DecryptString(
								Convert.FromBase64String(val)
							);
					} catch (Exception) {
					}
					return val;
				}
				set {
					config.SetChildCData(parentNode,
						Convert.ToBase64String(
							MiscFunc.EncryptString(value)
						)
					);
					// The reference check stops the echo. A registered record equal to the active
					// one copies the value to it; inside that nested call, ActiveDataProvider is
					// this, so it does not copy again.
					if (config.ActiveDataProvider != this &&
						config.ActiveDataProvider.Equals(this)) {
						config.ActiveDataProvider.ConfigString = value;
					}
				}
			}

			/// <summary>
			/// Slot order inside the stored credentials string: domain, password, login, then the
			/// remember flag.
			/// </summary>
			private const int DomainIndex = 0;
			private const int PasswordIndex = 1;
			private const int LoginIndex = 2;
			private const int RememberPasswordIndex = 3;

			public bool IsDeleted {
				get {
					return isDeleted;
				}
			}
			
			/// <summary>
			/// Marks the record, removes its element from the document and drops the first equal
			/// entry from the provider list. The object stays usable but no longer has an element
			/// in the document.
			/// </summary>
			public void Delete() {
				isDeleted = true;
				if (config != null) {
					config.DeleteNode(parentNode);
					if (config.DataProviders.Contains(this)) {
						config.DataProviders.Remove(this);
					}
				}
			}
		}
			
		/// <summary>
		/// Wraps one Filter element in the same way as DataProviderRecord. Its child FilterAttr
		/// elements are exposed as FilterAttributeRecord objects.
		/// </summary>
		public sealed class FilterRecord {
			public const string NODE_FILTERATTR = "FilterAttr";
			public const string ATTR_FILTERATTR_NAME = "Name";			

			private UserConfig config = null;
			private XmlElement parentNode = null;

			internal FilterRecord(UserConfig config, XmlElement parentNode) {
				this.config = config;
				this.parentNode = parentNode;
			}	

			public override int GetHashCode() {
				return base.GetHashCode();
			}
			
			/// <summary>
			/// Compares the full assembly string and the class name exactly, with no file-name
			/// normalization.
			/// </summary>
			public override bool Equals(object obj) {
				bool rc = obj != null && obj is FilterRecord;
				if (rc) {
					rc = (obj as FilterRecord).FilterAsm == FilterAsm &&
						(obj as FilterRecord).ClassName == ClassName;
				}
				return rc;
			}

			public string FilterAsm {
				get {
					return config.GetElementAttr(parentNode,
						ATTR_FILTER_ASM);
				}
				set {
					config.SetElementAttr(parentNode,
						ATTR_FILTER_ASM, value);
				}
			}

			public string ClassName {
				get {
					return config.GetElementAttr(parentNode,
						ATTR_FILTER_CLASS);
				}
				set {
					config.SetElementAttr(parentNode,
						ATTR_FILTER_CLASS, value);
				}
			}

			public bool IsDisabled {
				get {
					return MiscFunc.Str2BoolDef(
						config.GetElementAttr(parentNode,
						ATTR_FILTER_ISDISABLED), false);
				}
				set {
					config.SetElementAttr(parentNode,
						ATTR_FILTER_ISDISABLED, value.ToString());
				}
			}

			/// <summary>
			/// Creates the FilterAttr element first, then registers it. The element is removed
			/// again when an attribute with the same name already exists.
			/// </summary>
			public int AddFilterAttribute(string attrName) {
				XmlElement node = config.AddElement(config.Doc,
					NODE_FILTERATTR, parentNode);
				FilterAttributeRecord rec = new FilterAttributeRecord(this, node);
				rec.AttrName = attrName;
				rec.IsDisabled = false;
				int index = AddFilterAttribute(node, rec);
				if (index < 0) {
					config.DeleteNode(node);
				}
				return index;
			}

			/// <summary>
			/// Wraps one FilterAttr element. Its name and disabled flag are read and written
			/// through the owning filter's UserConfig.
			/// </summary>
			public sealed class FilterAttributeRecord {
				private FilterRecord filter = null;
				private XmlElement parentNode = null;

				internal FilterAttributeRecord(FilterRecord filter, 
					XmlElement parentNode) {
					this.filter = filter;
					this.parentNode = parentNode;
				}	

				public override int GetHashCode() {
					return base.GetHashCode();
				}
				
				/// <summary>
				/// Attribute records are equal when their names match exactly.
				/// </summary>
				public override bool Equals(object obj) {
					bool rc = obj != null && obj is FilterAttributeRecord;
					if (rc) {
						rc = (obj as FilterAttributeRecord).AttrName ==
							AttrName;
					}
					return rc;
				}

				public string AttrName {
					get {
						return filter.config.GetElementAttr(parentNode,
							FilterRecord.ATTR_FILTERATTR_NAME);
					}
					set {
						filter.config.SetElementAttr(parentNode,
							FilterRecord.ATTR_FILTERATTR_NAME, value);
					}
				}

				public bool IsDisabled {
					get {
						return MiscFunc.Str2BoolDef(
							filter.config.GetElementAttr(parentNode,
							UserConfig.ATTR_FILTER_ISDISABLED), false);
					}
					set {
						filter.config.SetElementAttr(parentNode,
							UserConfig.ATTR_FILTER_ISDISABLED, 
							value.ToString());
					}
				}
			}

			/// <summary>
			/// Reading FilterAttributes first guarantees filterAttributes is loaded before the
			/// direct Add; -1 signals a duplicate name.
			/// </summary>
			private int AddFilterAttribute(XmlElement attrElement, 
				FilterAttributeRecord rec
			) {
				int index = -1;
				if (!FilterAttributes.Contains(rec)) {
					UserConfig.Log.trace("Adding filter attribute `{0}`",
						rec.AttrName
					);
					index = filterAttributes.Add(rec);
				}
				return index;
			}
			
			private int AddFilterAttribute(FilterAttributeRecord filterAttributeRecord) {
				XmlElement node = config.AddElement(config.Doc,
					NODE_FILTERATTR, parentNode);
				return AddFilterAttribute(node, filterAttributeRecord);
			}
	
			private int AddFilterAttribute(XmlElement filterAttributeElement) {
				FilterAttributeRecord rec = new FilterAttributeRecord(this, filterAttributeElement);
				return AddFilterAttribute(filterAttributeElement, rec);
			}

			private ArrayList filterAttributes = null;

			/// <summary>
			/// Loads the FilterAttr children once, assigning the list before the loop so nested
			/// additions see it.
			/// </summary>
			internal ArrayList FilterAttributes {
				get {
					if (filterAttributes == null) {
						filterAttributes = filterAttributes == null ? new ArrayList()
							: filterAttributes;
						XmlNodeList nodes = parentNode.SelectNodes(NODE_FILTERATTR);
						if (nodes != null && nodes.Count > 0) {
							foreach(XmlElement filterAttrElem in nodes) {
								AddFilterAttribute(filterAttrElem);
							}
						}
					}
					return filterAttributes;
				}
			}

			/// <summary>
			/// Same encrypted Base64 CDATA storage as the provider config string. There is no
			/// active-record echo here, because filters have no active copy.
			/// </summary>
			public string ConfigString {
				get {
					string val = config.GetChildCData(parentNode);
					try {
						val = MiscFunc.DecryptString(
								Convert.FromBase64String(val)
							);
					} catch (Exception) {
					}
					return val;
				}
				set {
					config.SetChildCData(parentNode,
						Convert.ToBase64String(
							MiscFunc.EncryptString(value)
						)
					);
				}
			}
		}
	}

}
