/*
 * Presents the configured data providers as a checked list, where the user can enable or disable
 * each one and flag remote providers to be unregistered. On Load, SetInitialValues builds one list
 * item per provider from the shared UserConfig, and the item's check state holds the pending
 * choice: checked means enabled, unchecked means disabled, and indeterminate means flagged for
 * unregistration. Nothing is written to the provider records until AcceptChanges runs.
 * RejectChanges rebuilds the list from the records, and IsModified compares the list against them.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
  public class ctlOptionsDataProviders : System.Windows.Forms.UserControl, IOptionsControl
  {
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.CheckedListBox lbxProviders;
    private System.Windows.Forms.Button btnUnregister;

    /// <summary>
    /// Set only at the end of Load, so IsModified reports false before the list has been filled.
    /// </summary>
    private bool isInitialized = false;
    /// <summary>
    /// Pairs a provider record with its display label. ToString supplies the text that the sorted
    /// list box shows and sorts by.
    /// </summary>
    private class MyListItem
    {
      internal UserConfig.DataProviderRecord provider = null;
      private string  providerLabel = string.Empty;
      private bool    isInitialized = false;
      
      public MyListItem( Form parentForm, UserConfig.DataProviderRecord provider )
      {
        isInitialized = false;
        this.provider = provider;
        
        if( provider.IsRemoteProvider )
        {
          providerLabel = provider.RemoteProviderLabel;
          isInitialized = true;
        }
        else
        {
          // A local provider's label comes from a temporary data accessor. If creating it fails or
          // returns null, IsInitialized stays false and the caller leaves the provider out of the
          // list.
          IDataAccessor dataAccessor = null;
          try
          {
            dataAccessor = DataInterface.GetNewDataAccessorInstance( parentForm, provider, false );
            if( dataAccessor != null )
            {
              providerLabel = dataAccessor.LocalizedProviderName;
              isInitialized = true;
            }
          }
          catch( System.Exception )
          {
          }
          // The accessor is released once it exists, whether or not reading its name succeeded.
          if( dataAccessor != null )
            DataInterface.DoneDataAccessor( dataAccessor );
        }
      }
      public override string ToString()
      {
        return providerLabel;
      }
      public bool IsInitialized
      {
        get { return isInitialized; }
      }      
    }
    
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    public ctlOptionsDataProviders()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
    /// <summary>
    /// Shortcut to the shared configuration singleton used to enumerate providers.
    /// </summary>
    UserConfig Cfg
    {
      get { return UserConfig.Cfg; }
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlOptionsDataProviders));
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.lbxProviders = new System.Windows.Forms.CheckedListBox();
      this.label3 = new System.Windows.Forms.Label();
      this.btnUnregister = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label1.Name = "label1";
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.BorderStyle = BorderStyle.Fixed3D;
      this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label2.Name = "label2";
      // 
      // lbxProviders
      // 
      resources.ApplyResources(this.lbxProviders, "lbxProviders");
      this.lbxProviders.Sorted = true;
      this.lbxProviders.Name = "lbxProviders";
      this.lbxProviders.SelectedIndexChanged += new System.EventHandler(this.lbxProviders_SelectedIndexChanged);
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.label3.Name = "label3";
      // 
      // btnUnregister
      // 
      resources.ApplyResources(this.btnUnregister, "btnUnregister");
      this.btnUnregister.Name = "btnUnregister";
      this.btnUnregister.Click += new System.EventHandler(this.btnUnregister_Click);
      // 
      // ctlOptionsDataProviders
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this.btnUnregister);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.lbxProviders);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.label2);
      this.Name = "ctlOptionsDataProviders";
      this.Load += new System.EventHandler(this.ctlOptionsDataProviders_Load);
      this.ResumeLayout(false);
    }
    #endregion

    #region IOptionsControl Members
    /// <summary>
    /// Help must be registered before IsHelpAvailable can find a keyword for this control.
    /// </summary>
    private void ctlOptionsDataProviders_Load(object sender, System.EventArgs e)
    {
      UserConfig.EnableHelpFor( this, HelpNavigator.Topic, "/Dialogs/DataProvidersOptions.htm" );
      SetInitialValues();
      isInitialized = true;
    }
    public bool AcceptChanges()
    {
      // Mark every data provider as disabled
      // if it is no longer checked in the listbox
      //
      foreach( MyListItem remoteProvider in lbxProviders.Items )
      {
        // CheckedListBox.CheckedItems includes indeterminate items, so a provider flagged for
        // unregistration is marked enabled here before it is deleted below.
        remoteProvider.provider.IsDisabled = ! lbxProviders.CheckedItems.Contains( remoteProvider );
      }

      // Unregister DataProviders that were
      // flagged to be unregistered
      //
      for( int p = 0; p < lbxProviders.Items.Count; p++ )
        if ( lbxProviders.GetItemCheckState( p ) == CheckState.Indeterminate )
          ((MyListItem) lbxProviders.Items[p]).provider.Delete();

      // Always returns true, because nothing in this method reports a failure.
      return true;
    }
    private void SetInitialValues()
    {
      lbxProviders.Items.Clear();
      for(int n = 0; n < Cfg.DataProviderCount; n++)
      {
        // TopLevelControl as Form gives null when the page is not hosted in a Form. Providers
        // whose label could not be obtained never enter the list, so AcceptChanges never touches
        // them.
        MyListItem newItem = new MyListItem( TopLevelControl as Form, Cfg.GetProvider( n ) );
        if ( newItem.IsInitialized )
          lbxProviders.Items.Add( newItem, ! newItem.provider.IsDisabled );
      }
    }
    public void RejectChanges()
    {
      SetInitialValues();
    }
    public bool IsModified
    {
      get
      {
        if( isInitialized )
        {
          // Check whether the enabled state of any DataProvider has changed
          //
          foreach( MyListItem remoteProvider in lbxProviders.Items )
          {
            bool itemAlreadyDisabled = remoteProvider.provider.IsDisabled;
            bool itemShouldBeDisabled = ! lbxProviders.CheckedItems.Contains( remoteProvider );
            
            // Both branches reduce to itemShouldBeDisabled != itemAlreadyDisabled. For example, a
            // stored disabled provider that is now ticked gives true != false, which counts as a
            // change.
            if ( ( itemAlreadyDisabled && (itemShouldBeDisabled != itemAlreadyDisabled) ) || 
                 ( (! itemAlreadyDisabled) && (itemShouldBeDisabled != itemAlreadyDisabled) ) )
              return true;
          }
          
          // Check whether any DataProvider is flagged to be unregistered
          //
          for( int p = 0; p < lbxProviders.Items.Count; p++ )
            if ( lbxProviders.GetItemCheckState( p ) == CheckState.Indeterminate )
              return true;
        }
        return false;
      }
    }
    public bool IsValid
    {
      get { return true; }
    }
    public void ShowValidationError()
    {
    }
    public bool IsHelpAvailable
    {
      // True only when a help keyword was registered for this control, as Load does.
      get { return UserConfig.HelpProvider.GetHelpKeyword( this ) != null; }
    }
    public bool ShowHelp()
    {
      bool result = IsHelpAvailable;
      if( result )
      {
        try
        {
          // Any exception raised while showing help is turned into a false result.
          UserConfig.ShowHelp( this );
        }
        catch( Exception )
        {
          result = false;
        }
      }
      return result;
    }
    #endregion

    #region private methods
    private void lbxProviders_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      MyListItem item = (MyListItem) lbxProviders.SelectedItem;
      
      // The button appears only when a remote provider is selected, so local providers cannot be
      // flagged.
      btnUnregister.Visible = item!=null && item.provider.IsRemoteProvider;
      
      if( btnUnregister.Visible )
      {
        bool currentProviderFlaggedToBeUnregistered = lbxProviders.GetItemCheckState( lbxProviders.SelectedIndex ) == CheckState.Indeterminate;
        // The button text toggles between unregistering and undoing, based on whether the selected
        // item is already indeterminate.
        btnUnregister.Text = UserConfig.Resources.GetString( currentProviderFlaggedToBeUnregistered ? "btnUnregister.UndoUnregister" : "btnUnregister.Unregister" );
      }
    }
    private void btnUnregister_Click(object sender, System.EventArgs e)
    {
      MyListItem item = (MyListItem) lbxProviders.SelectedItem;
      if( item!=null )
      {
        bool currentProviderFlaggedToBeUnregistered = lbxProviders.GetItemCheckState( lbxProviders.SelectedIndex ) == CheckState.Indeterminate;
        // Toggles the flag. A flagged item returns to checked or unchecked according to the stored
        // IsDisabled value, not any earlier on-screen tick. An unflagged item becomes
        // indeterminate.
        lbxProviders.SetItemCheckState( lbxProviders.SelectedIndex, currentProviderFlaggedToBeUnregistered ? item.provider.IsDisabled ? CheckState.Unchecked : CheckState.Checked : CheckState.Indeterminate );
        // Re-runs the selection handler so the button text matches the new state.
        lbxProviders_SelectedIndexChanged( sender, e );
      }
    }
    #endregion
  }
}
