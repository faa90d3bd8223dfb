// Stand-in for DevExpress WinForms (XtraEditors, XtraWaitForm, XtraNavBar, XtraSplashScreen, LookAndFeel, Utils),
// which can't be had here. Only the types and members that RENVAVEX calls, built on System.Windows.Forms so that
// the forms really show and edit.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        /// <summary>Applies the colour and font that the options switch on to a control.</summary>
        public void AplicaEm(Control controle)
        {
            if (Options.UseBackColor) controle.BackColor = BackColor;
            if (Options.UseFont && Font != null) controle.Font = Font;
        }
    }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
    }

    public class DefaultLookAndFeel : Component
    {
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        protected override void OnLoad(EventArgs e)
        {
            Appearance.AplicaEm(this);
            base.OnLoad(e);
        }
    }

    public class PanelControl : Panel, ISupportInitialize
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class SimpleButton : Button
    {
    }

    public class TextEdit : TextBox
    {
        public TextEdit()
        {
            Properties = new RepositoryItemTextEdit(this);
        }

        public RepositoryItemTextEdit Properties { get; }

        /// <summary>
        /// Reading gives back the text, so a value set to null reads back as an empty string.
        /// DevExpress keeps the edit value as the object that was set.
        /// </summary>
        public object EditValue
        {
            get { return Text; }
            set { Text = Convert.ToString(value); }
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : ISupportInitialize
    {
        private readonly TextBox editor;
        private int maxLength;

        public RepositoryItemTextEdit(TextBox editor)
        {
            this.editor = editor;
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>0 means no limit, as in DevExpress.</summary>
        public int MaxLength
        {
            get { return maxLength; }
            set { maxLength = value; editor.MaxLength = value > 0 ? value : 32767; }
        }

        public char PasswordChar
        {
            get { return editor.PasswordChar; }
            set { editor.PasswordChar = value; }
        }

        public void BeginInit() { }

        /// <summary>
        /// Appearance is copied onto the editor only here, so later changes to it never show,
        /// whereas DevExpress keeps drawing with the current appearance. Near and Default leave the
        /// alignment as it is.
        /// </summary>
        public void EndInit()
        {
            Appearance.AplicaEm(editor);
            if (Appearance.Options.UseTextOptions && Appearance.TextOptions.HAlignment == HorzAlignment.Center)
                editor.TextAlign = HorizontalAlignment.Center;
            else if (Appearance.Options.UseTextOptions && Appearance.TextOptions.HAlignment == HorzAlignment.Far)
                editor.TextAlign = HorizontalAlignment.Right;
        }
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXValidationProvider : Component, ISupportInitialize
    {
        public DXValidationProvider() { }
        public DXValidationProvider(IContainer container) { container.Add(this); }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

namespace DevExpress.XtraWaitForm
{
    public class WaitForm : DevExpress.XtraEditors.XtraForm
    {
        public virtual void SetCaption(string caption) { }
        public virtual void SetDescription(string description) { }
        public virtual void ProcessCommand(Enum cmd, object arg) { }
    }

    /// <summary>A caption over a description, as the wait panel shows them.</summary>
    public class ProgressPanel : Panel
    {
        private readonly Label lblCaption = new Label { Dock = DockStyle.Top, AutoSize = true };
        private readonly Label lblDescription = new Label { Dock = DockStyle.Top, AutoSize = true };

        public ProgressPanel()
        {
            Controls.Add(lblDescription);
            Controls.Add(lblCaption);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();
        public AppearanceObject AppearanceDescription { get; } = new AppearanceObject();
        public int BarAnimationElementThickness { get; set; }

        public string Caption
        {
            get { return lblCaption.Text; }
            set { lblCaption.Text = value; }
        }

        public string Description
        {
            get { return lblDescription.Text; }
            set { lblDescription.Text = value; }
        }

        protected override void OnCreateControl()
        {
            Appearance.AplicaEm(this);
            AppearanceCaption.AplicaEm(lblCaption);
            AppearanceDescription.AplicaEm(lblDescription);
            base.OnCreateControl();
        }
    }
}

namespace DevExpress.XtraNavBar
{
    public class NavBarGroup : Component
    {
    }

    public class NavBarItem : Component
    {
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>The host program opens the wait form; no host runs here, so none is open.</summary>
    public class SplashScreenManager
    {
        public static SplashScreenManager Default { get; private set; }

        public bool IsSplashFormVisible { get; private set; }

        /// <summary>
        /// The description is dropped in this stub, whereas DevExpress passes it to the open wait
        /// form.
        /// </summary>
        public void SetWaitFormDescription(string description) { }
    }
}
