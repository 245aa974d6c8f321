/*
 * Turns each statistics row the accessor returns into a list line when the form loads; a failed
 * query shows the accessor's last error and leaves the list empty.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Database statistics: catalogued files and bytes per user; an administrator sees all
    /// users, anybody else only himself.
    /// </summary>
    public partial class frmStatistics : Form
    {
        private IDataAccessor accessor = null;

        public frmStatistics(IDataAccessor accessor)
        {
            InitializeComponent();
            this.accessor = accessor;
        }

        private void frmStatistics_Load(object sender, EventArgs e)
        {
            UsersData.User me = MiscFunc.GetLoggedInUser(accessor);
            UsersData users = null;
            DisksStatsData stats = null;
            if (MiscFunc.IsUserInAdminRole)
                accessor.GetUsers(out users);
            // ID 0 is passed only when the user list was fetched, otherwise the caller's own ID;
            // NotFound is accepted like Success.
            ErrorCodes err = accessor.GetUserStatistics(users != null ? 0 : me.UserID, out stats);
            if (err != ErrorCodes.Success && err != ErrorCodes.NotFound)
            {
                MiscFunc.ShowError(this, accessor.LastError, false);
                return;
            }
            foreach (DataRow row in stats.DisksStats.Rows)
            {
                int userID = Convert.ToInt32(row["UserID"]);
                UsersData.User user = users != null ? users.Users.FindByUserID(userID) : null;
                // The name falls back from the fetched list to the logged-in user's login, then to
                // the bare ID; counts get group separators, e.g. 1234567 shows as 1,234,567 in an
                // English culture.
                lvwStats.Items.Add(new ListViewItem(new string[] {
                    user != null ? user.Login : (userID == me.UserID ? me.Login : userID.ToString()),
                    string.Format("{0:#,0}", row["FileCount"]),
                    string.Format("{0:#,0}", row["FilesSize"]) }));
            }
        }
    }
}
