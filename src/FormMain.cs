/*
 * Main window of a spare-parts stock program. On load it shows FormInit, which raises numbered
 * phases handled in OnEventInitPhase: read configuration, check the license, open the configured
 * database, check its version, load data and verify the license key. Load then asks for a login if
 * the database requires one and disables commands the active user has no right to. Each menu item
 * and toolbar button opens a modal dialog and passes it the static db and config. FlagClose is the
 * shared stop signal: any step that must end the program sets it and calls Close.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Comp;

public class FormMain : Form
{
    /// <summary>
    /// Set by any step that decides the program must end, and never reset. While set, later phases
    /// close FormInit at once, Load skips login and rights, and FormClosing neither asks the user
    /// nor calls db.Close.
    /// </summary>
    private bool FlagClose;

    /// <summary>
    /// Static so other forms can reach it through Conf. It is created in the constructor and filled
    /// from Parts.xml in phase 1.
    /// </summary>
    private static ClassConfig config;

    /// <summary>
    /// The constructor's ClassDB exists so that Load can set the repair-object caption before phase
    /// 3. Phase 3 then swaps in a ClassDB or ClassDB_SQL chosen by config.DBMS.
    /// </summary>
    private static ClassDB db;

    private IContainer components = null;

    private MenuStrip menuStrip1;

    private ToolStripMenuItem menuFile;

    private ToolStripMenuItem menuExit;

    private ToolStripMenuItem параметрыToolStripMenuItem;

    private ToolStripMenuItem menuParam;

    private StatusStrip statusStrip1;

    private ToolStripStatusLabel statusDate;

    private ToolStripStatusLabel statusTime;

    private Timer timerSec;

    private ToolStripMenuItem сервисToolStripMenuItem;

    private ToolStripMenuItem операцииToolStripMenuItem;

    private ToolStripMenuItem отчетыToolStripMenuItem;

    private ToolStripMenuItem справочникToolStripMenuItem;

    private ToolStripMenuItem menuActionInput;

    private ToolStripMenuItem menuNaclIn;

    private ToolStripMenuItem menuGroup;

    private ToolStripMenuItem menuComponent;

    private ToolStripMenuItem menuActionOutput;

    private ToolStripSeparator toolStripMenuItem3;

    private ToolStrip toolStrip1;

    private ToolStripButton toolActionIn;

    private ToolStripButton toolActionOut;

    private ToolStripSeparator toolStripSeparator1;

    private ToolStripButton toolDocIn;

    private ToolStripSeparator toolStripSeparator2;

    private ToolStripButton toolDocNal;

    private ToolStripSeparator toolStripSeparator3;

    private ToolStripButton toolManufact;

    private ToolStripButton toolProvider;

    private ToolStripSeparator toolStripSeparator4;

    private ToolStripButton toolGroup;

    private ToolStripButton toolComponent;

    private ToolStripSeparator toolStripSeparator5;

    private ToolStripButton toolProduct;

    private ToolStripSeparator toolStripSeparator6;

    private ToolStripButton toolStore;

    private ToolStripMenuItem menuManufact;

    private ToolStripMenuItem menuProvider;

    private ToolStripSeparator toolStripSeparator7;

    private ToolStripButton toolHelp;

    private ToolStripButton toolExit;

    private ToolStripMenuItem menuNaclOut;

    private ToolStripButton toolDocOut;

    private ToolStripMenuItem отчетыToolStripMenuItem1;

    private ToolStripMenuItem menuVedNal;

    private ToolStripMenuItem menuPage;

    private ToolStripSeparator toolStripMenuItem1;

    private ToolStripSeparator toolStripMenuItem4;

    private ToolStripMenuItem menuDelete;

    private ToolStripMenuItem аналитикаToolStripMenuItem;

    private ToolStripMenuItem menuObProv;

    private ToolStripMenuItem menuObProd;

    private ToolStripSeparator toolStripMenuItem5;

    private ToolStripMenuItem menuAnNom;

    private ToolStripMenuItem menuAnDyn;

    private ToolStripMenuItem menuAnPrim;

    private PictureBox picBox;

    private ToolStripButton toolActionFind;

    private ToolStripMenuItem menuActionFind;

    private ToolStripMenuItem menuObComp;

    private ToolStripSeparator toolStripMenuItem7;

    private ToolStripSeparator toolStripMenuItem8;

    private ToolStripButton toolDocOb;

    private ToolStripMenuItem menuAnSpis;

    private ToolStripMenuItem menuProduct;

    private ToolStripSeparator toolStripMenuItem10;

    private ToolStripMenuItem menuStore;

    private ToolStripMenuItem menuDefects;

    private ToolStripMenuItem menuPerson;

    private ToolStripMenuItem menuAct;

    private ToolStripStatusLabel statusUser;

    private ToolStripStatusLabel statusLic;

    private ToolStripStatusLabel statusInfo;

    private ToolStripMenuItem menuUsers;

    private ToolStripSeparator toolStripMenuItem2;

    private ToolStripMenuItem menuCurrencies;

    private ToolStripMenuItem menuUnits;

    private ToolStripMenuItem сведенияОСистемеToolStripMenuItem;

    private ToolStripMenuItem menuSystem;

    private ToolStripMenuItem menuAbout;

    private ToolStripMenuItem menuLicInfo;

    private ToolStripSeparator toolStripMenuItem6;

    private ToolStripMenuItem menuPathDB;

    /// <summary>
    /// Both properties read the static fields on every call. After phase 3, DBase returns the
    /// instance opened there, not the one built in the constructor.
    /// </summary>
    public static ClassConfig Conf => config;

    public static ClassDB DBase => db;

    /// <summary>
    /// The configuration file is not read here; config stays unfilled until phase 1 calls
    /// config.Load.
    /// </summary>
    public FormMain()
    {
        InitializeComponent();
        ClassUI.Load();
        config = new ClassConfig();
        db = new ClassDB();
    }

    private void FormMain_Load(object sender, EventArgs e)
    {
        ClassU.Load();
        // When ClassU.Product is set, its ProductText replaces the caption of the repair-object
        // tree node, menu item and toolbar button. The trailing "..." keeps the captions in line
        // with the other entries that open dialogs.
        if (ClassU.Product)
        {
            db.Vehicles.Node.Text = ClassU.ProductText;
            menuProduct.Text = ClassU.ProductText + "...";
            toolProduct.Text = ClassU.ProductText + "...";
        }
        // A null image leaves the button with its image from the form resources.
        if (ClassU.ImageComponent != null)
        {
            toolComponent.Image = ClassU.ImageComponent;
        }
        if (ClassU.ImageProduct != null)
        {
            toolProduct.Image = ClassU.ImageProduct;
        }
        Application.DoEvents();
        // AutoSize is set before Left is computed, so Width is already the banner's own width. For
        // example, a 1366-pixel client area and a 120-pixel box give Left = 1366 - 120 - 4 = 1242.
        // The Top|Right anchor keeps that right margin on later resizes.
        picBox.SizeMode = PictureBoxSizeMode.AutoSize;
        picBox.Top = toolStrip1.Bottom;
        picBox.Left = ClientRectangle.Right - picBox.Width - 4;
        picBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        // ShowDialog blocks until FormInit is closed, which happens in phase 7 or in a phase
        // entered with FlagClose set. All startup work runs inside OnEventInitPhase while this
        // dialog is up.
        FormInit formInit = new FormInit();
        formInit.EventInitPhase += OnEventInitPhase;
        formInit.ShowDialog();
        // DBMS 0 shows the database file path and 1 shows the server name. Any other value leaves
        // the "..." set in the designer.
        switch (config.DBMS)
        {
            case 0:
                statusInfo.Text = "DB: " + config.PathDB;
                break;
            case 1:
                statusInfo.Text = "MS SQL Server: " + config.SQLServer;
                break;
        }
        // Stops before login when a startup phase has already called Close(). Mono drops a
        // Close() made while FormInit is shown, so it is repeated here.
        if (FlagClose)
        {
            Close();
            return;
        }
        // db.Info is filled by InfoLoad in phase 4, so Login comes from the opened database.
        // Without a login requirement, SetDefault chooses the active user whose name goes to
        // statusUser below.
        if (db.Info.Login)
        {
            FormLogin formLogin = new FormLogin(db);
            if (formLogin.ShowDialog(this) != DialogResult.OK)
            {
                MessageBox.Show("Пароль не верен", "Авторизация", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ClassLog.Write("Введен неверный пароль");
                FlagClose = true;
                Close();
            }
        }
        else
        {
            db.Users.SetDefault();
        }
        // A rejected login has set FlagClose, and returning here keeps the rights code from
        // running on a closing form.
        if (FlagClose)
        {
            return;
        }
        statusUser.Text = db.Users.ActiveUser.Name;
        // GrantAdd gates parts receipt, GrantDel gates parts write-off, GrantEdit gates data
        // deletion and GrantAdm gates user management. Deletion and users have no toolbar buttons,
        // so only their menu items are disabled.
        if (!db.Users.ActiveUser.GrantAdd)
        {
            menuActionInput.Enabled = false;
            toolActionIn.Enabled = false;
        }
        if (!db.Users.ActiveUser.GrantDel)
        {
            menuActionOutput.Enabled = false;
            toolActionOut.Enabled = false;
        }
        if (!db.Users.ActiveUser.GrantEdit)
        {
            menuDelete.Enabled = false;
        }
        if (!db.Users.ActiveUser.GrantAdm)
        {
            menuUsers.Enabled = false;
        }
    }

    /// <summary>
    /// While the banner is shown, a height under 330 is pushed back to 330; dragging the window to
    /// 250 leaves it at 330. With the banner hidden, only the designer's MinimumSize height of 124
    /// applies.
    /// </summary>
    private void FormMain_Resize(object sender, EventArgs e)
    {
        if (picBox.Visible && base.Height < 330)
        {
            base.Height = 330;
        }
    }

    /// <summary>
    /// Reached both from user exits and from every Close call. Without FlagClose the user is asked
    /// with No as the default, and on Yes an open database is closed. With FlagClose set the form
    /// closes at once and db.Close is not called here.
    /// </summary>
    private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (!FlagClose && MessageBox.Show(this, "Завершить работу приложения?", "Выход", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
        {
            e.Cancel = true;
        }
        else if (!FlagClose && db.IsDBOpen())
        {
            db.Close();
        }
    }

    /// <summary>
    /// sender is the FormInit that raised the phase. Each phase shows its text through RefreshInfo,
    /// does its work and calls StartDelay; only phase 7 closes FormInit instead. The order matters:
    /// phase 3 reads DBMS loaded in phase 1, phase 4 needs the database opened in phase 3, and
    /// phase 6 uses config.Key.
    /// </summary>
    private void OnEventInitPhase(object sender, int Phase)
    {
        // Once a phase has asked to close, the remaining phases are skipped.
        if (FlagClose)
        {
            (sender as FormInit).Close();
            return;
        }
        switch (Phase)
        {
            case 1:
                (sender as FormInit).RefreshInfo("Идет загрузка конфигурации ...");
                // The path is built from the executable's folder with a backslash separator.
                config.Load(Application.StartupPath + "\\Parts.xml");
                (sender as FormInit).StartDelay(500);
                break;
            case 2:
                (sender as FormInit).RefreshInfo("Проверка лицензии ...");
                ClassLic.Init();
                (sender as FormInit).StartDelay(100);
                // LicName shows until phase 6 overwrites it with "PRO" for a Pro license.
                statusLic.Text = ClassLic.LicName;
                break;
            case 3:
                (sender as FormInit).RefreshInfo("Подключение к базе данных ...");
                // For a DBMS value other than 0 or 1, db keeps its current instance.
                switch (config.DBMS)
                {
                    case 0:
                        db = new ClassDB();
                        break;
                    case 1:
                        db = new Classes.ClassDB_SQL();
                        break;
                }
                // The new instance takes the repair-object caption that Load gave the earlier one.
                if (ClassU.Product)
                {
                    db.Vehicles.Node.Text = ClassU.ProductText;
                }
                // On failure the user may edit the connection in FormPathDB, and a Save failure or
                // success is reported. Whether the dialog returns OK or not, the program then
                // closes, and new settings apply only after a restart.
                if (!db.Open())
                {
                    MessageBox.Show("База данных не доступна.\r\nПроверьте путь к файлу базы данных", "Подключение к базе данных", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    FormPathDB formPathDB = new FormPathDB(config);
                    if (formPathDB.ShowDialog() == DialogResult.OK)
                    {
                        if (!config.Save())
                            MessageBox.Show("Не удалось записать параметры в файл настроек", "Подключение к базе данных", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        else
                            MessageBox.Show("Путь к файлу базы данных изменен.\r\nПриложение будет автоматически закрыто.\r\nДля принятия изменений перезапустите приложение.", "Подключение к базе данных", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    FlagClose = true;
                    Close();
                }
                (sender as FormInit).StartDelay(700);
                break;
            case 4:
                (sender as FormInit).RefreshInfo("Контроль версии базы данных ...");
                db.InfoLoad();
                // On a version mismatch the user is asked, with No as the default. Yes runs
                // Update: success continues startup and failure closes the program. No closes the
                // program.
                if (db.Info.Version != ClassDB.Version)
                {
                    if (MessageBox.Show("База данных не соответствует версии программы.\r\nДля продолжения работы необходимо обновление базы.\r\nРекомендуется иметь резервную копию файла базы данных.\r\nВыполнить обновление прямо сейчас?\r\n'Да' - обновить базу данных, 'Нет' - завершить программу", "Контроль версии", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        if (db.Update())
                        {
                            MessageBox.Show("База данных успешно обновлена.", "Контроль версий", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            MessageBox.Show("Сбой при обновлении базы данных.\r\nПрограмма будет завершена", "Контроль версий", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            FlagClose = true;
                            Close();
                        }
                    }
                    else
                    {
                        FlagClose = true;
                        Close();
                    }
                }
                (sender as FormInit).StartDelay(700);
                break;
            case 5:
                (sender as FormInit).RefreshInfo("Идет загрузка данных ...");
                // Reached only after phase 4 has accepted or updated the database; if that phase
                // set FlagClose, this phase is skipped by the check at the top.
                db.LoadData();
                (sender as FormInit).StartDelay(700);
                break;
            case 6:
                (sender as FormInit).RefreshInfo("Идет подготовка данных ...");
                // Uses the key loaded from the configuration in phase 1. A Pro result replaces the
                // license label with "PRO".
                ClassLic.Verify(config.Key);
                (sender as FormInit).StartDelay(700);
                if (ClassLic.Lic == ClassLic.eLic.Pro)
                {
                    statusLic.Text = "PRO";
                }
                break;
            case 7:
                (sender as FormInit).Close();
                // The banner starts hidden in the designer; this is the first point where it can
                // become visible.
                if (config.BannerShow)
                {
                    picBox.Visible = true;
                }
                else
                {
                    picBox.Visible = false;
                }
                break;
        }
    }

    private void menuExit_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void menuAbout_Click(object sender, EventArgs e)
    {
        new FormAbout().ShowDialog(this);
    }

    /// <summary>
    /// The timer is enabled with a 1000 ms interval, so the placeholder texts are replaced on the
    /// first tick and refreshed every second after that.
    /// </summary>
    private void timerSec_Tick(object sender, EventArgs e)
    {
        statusDate.Text = DateTime.Now.ToLongDateString();
        statusTime.Text = DateTime.Now.ToLongTimeString();
    }

    private void menuStore_Click(object sender, EventArgs e)
    {
        new FormStore(db).ShowDialog(this);
    }

    private void menuGroup_Click(object sender, EventArgs e)
    {
        new FormGroup(db).ShowDialog(this);
    }

    private void menuComponent_Click(object sender, EventArgs e)
    {
        new FormComponents(db, config).ShowDialog(this);
    }

    private void menuVehicles_Click(object sender, EventArgs e)
    {
        new FormVehicles(db, config).ShowDialog(this);
    }

    private void menuActionInput_Click(object sender, EventArgs e)
    {
        new FormInputs(db, config).ShowDialog(this);
    }

    private void menuActionFind_Click(object sender, EventArgs e)
    {
        new FormStock(db, config).ShowDialog(this);
    }

    private void menuActionOutput_Click(object sender, EventArgs e)
    {
        new FormOutput(db, config).ShowDialog(this);
    }

    private void menuNaclIn_Click(object sender, EventArgs e)
    {
        // Incoming and outgoing waybills share FormNacl; only the document kind argument differs.
        new FormNacl(db, config, ClassDoc.enumKind.Input, false).ShowDialog(this);
    }

    private void menuNaclOut_Click(object sender, EventArgs e)
    {
        new FormNacl(db, config, ClassDoc.enumKind.Output, false).ShowDialog(this);
    }

    private void menuVedNal_Click(object sender, EventArgs e)
    {
        new FormVedNal(db, config).ShowDialog(this);
    }

    private void menuParam_Click(object sender, EventArgs e)
    {
        new FormParam(config).ShowDialog(this);
    }

    private void menuManufact_Click(object sender, EventArgs e)
    {
        new FormManufact(db).ShowDialog(this);
    }

    private void menuProvider_Click(object sender, EventArgs e)
    {
        new FormProvider(db).ShowDialog(this);
    }

    /// <summary>
    /// Each opening works on a new PrintDocument.
    /// </summary>
    private void menuPage_Click(object sender, EventArgs e)
    {
        new PageSetupDialog
        {
            Document = new System.Drawing.Printing.PrintDocument()
        }.ShowDialog(this);
    }

    private void menuDelete_Click(object sender, EventArgs e)
    {
        new FormDelete(db).ShowDialog(this);
    }

    private void menuObComp_Click(object sender, EventArgs e)
    {
        // Receipts by component, receipts by supplier and write-off statistics share FormOborot,
        // which is chosen by its kind value; FormAnalitic is shared the same way below.
        new FormOborot(FormOborot.enumKind.Components, db, config).ShowDialog(this);
    }

    private void menuObProv_Click(object sender, EventArgs e)
    {
        new FormOborot(FormOborot.enumKind.Providers, db, config).ShowDialog(this);
    }

    private void menuAnNom_Click(object sender, EventArgs e)
    {
        new FormAnalitic(FormAnalitic.enumKind.Nomenclatura, db, config).ShowDialog(this);
    }

    private void menuObProd_Click(object sender, EventArgs e)
    {
        new FormOborot(FormOborot.enumKind.Products, db, config).ShowDialog(this);
    }

    private void menuAnSpis_Click(object sender, EventArgs e)
    {
        new FormAnalitic(FormAnalitic.enumKind.PartsToAuto, db, config).ShowDialog(this);
    }

    private void menuAnPrim_Click(object sender, EventArgs e)
    {
        new FormPrim(db, config).ShowDialog(this);
    }

    private void menuAnDyn_Click(object sender, EventArgs e)
    {
        new FormAnalitic(FormAnalitic.enumKind.Dynamic, db, config).ShowDialog(this);
    }

    private void menuDefects_Click(object sender, EventArgs e)
    {
        new FormDefects(db).ShowDialog(this);
    }

    private void menuPerson_Click(object sender, EventArgs e)
    {
        new FormPersons(db).ShowDialog(this);
    }

    private void menuAct_Click(object sender, EventArgs e)
    {
        new FormActs(db, config).ShowDialog(this);
    }

    private void menuUsers_Click(object sender, EventArgs e)
    {
        new FormUsers(db).ShowDialog(this);
    }

    private void menuCurrencies_Click(object sender, EventArgs e)
    {
        new FormCurrencies(db, config).ShowDialog(this);
    }

    private void menuUnits_Click(object sender, EventArgs e)
    {
        new FormUnits(db).ShowDialog(this);
    }

    private void menuSystem_Click(object sender, EventArgs e)
    {
        FormSystem ownerForm = new FormSystem();
        ownerForm.ShowDialog(this);
    }

    private void menuLicInfo_Click(object sender, EventArgs e)
    {
        FormLic ownerForm = new FormLic();
        ownerForm.ShowDialog(this);
    }

    /// <summary>
    /// Cancelling returns with nothing changed. After OK the settings are saved, and the program
    /// closes whether or not Save succeeded. Because FlagClose is set, no exit prompt appears and
    /// db.Close is not called.
    /// </summary>
    private void menuPathDB_Click(object sender, EventArgs e)
    {
        FormPathDB formPathDB = new FormPathDB(config);
        if (formPathDB.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }
        if (!config.Save())
            MessageBox.Show("Не удалось записать параметры в файл настроек", "Подключение к базе данных", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        else
            MessageBox.Show(ClassLoc.S("Параметры подключения к базе данных изменены") + Environment.NewLine + ClassLoc.S("Приложение будет автоматически закрыто") + Environment.NewLine + ClassLoc.S("Для принятия изменений перезапустите приложение"), ClassLoc.S("Подключение к базе данных"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        FlagClose = true;
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the menus, toolbar, status strip, one-second timer and banner box. Toolbar buttons
    /// reuse the menu Click handlers: menuProduct and toolProduct both call menuVehicles_Click, and
    /// toolHelp calls menuAbout_Click. The form opens maximized as an MDI container.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
        this.menuStrip1 = new System.Windows.Forms.MenuStrip();
        this.menuFile = new System.Windows.Forms.ToolStripMenuItem();
        this.menuPage = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
        this.menuExit = new System.Windows.Forms.ToolStripMenuItem();
        this.операцииToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuActionInput = new System.Windows.Forms.ToolStripMenuItem();
        this.menuActionOutput = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
        this.menuActionFind = new System.Windows.Forms.ToolStripMenuItem();
        this.отчетыToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuNaclIn = new System.Windows.Forms.ToolStripMenuItem();
        this.menuNaclOut = new System.Windows.Forms.ToolStripMenuItem();
        this.menuAct = new System.Windows.Forms.ToolStripMenuItem();
        this.отчетыToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
        this.menuVedNal = new System.Windows.Forms.ToolStripMenuItem();
        this.menuObComp = new System.Windows.Forms.ToolStripMenuItem();
        this.аналитикаToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuObProv = new System.Windows.Forms.ToolStripMenuItem();
        this.menuAnNom = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
        this.menuObProd = new System.Windows.Forms.ToolStripMenuItem();
        this.menuAnSpis = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
        this.menuAnPrim = new System.Windows.Forms.ToolStripMenuItem();
        this.menuAnDyn = new System.Windows.Forms.ToolStripMenuItem();
        this.справочникToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuManufact = new System.Windows.Forms.ToolStripMenuItem();
        this.menuProvider = new System.Windows.Forms.ToolStripMenuItem();
        this.menuCurrencies = new System.Windows.Forms.ToolStripMenuItem();
        this.menuUnits = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
        this.menuGroup = new System.Windows.Forms.ToolStripMenuItem();
        this.menuComponent = new System.Windows.Forms.ToolStripMenuItem();
        this.параметрыToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuProduct = new System.Windows.Forms.ToolStripMenuItem();
        this.menuDefects = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
        this.menuStore = new System.Windows.Forms.ToolStripMenuItem();
        this.menuPerson = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
        this.menuParam = new System.Windows.Forms.ToolStripMenuItem();
        this.menuUsers = new System.Windows.Forms.ToolStripMenuItem();
        this.сервисToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
        this.menuDelete = new System.Windows.Forms.ToolStripMenuItem();
        this.сведенияОСистемеToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuLicInfo = new System.Windows.Forms.ToolStripMenuItem();
        this.menuSystem = new System.Windows.Forms.ToolStripMenuItem();
        this.menuAbout = new System.Windows.Forms.ToolStripMenuItem();
        this.statusStrip1 = new System.Windows.Forms.StatusStrip();
        this.statusInfo = new System.Windows.Forms.ToolStripStatusLabel();
        this.statusLic = new System.Windows.Forms.ToolStripStatusLabel();
        this.statusUser = new System.Windows.Forms.ToolStripStatusLabel();
        this.statusDate = new System.Windows.Forms.ToolStripStatusLabel();
        this.statusTime = new System.Windows.Forms.ToolStripStatusLabel();
        this.timerSec = new System.Windows.Forms.Timer(this.components);
        this.toolStrip1 = new System.Windows.Forms.ToolStrip();
        this.toolActionIn = new System.Windows.Forms.ToolStripButton();
        this.toolActionOut = new System.Windows.Forms.ToolStripButton();
        this.toolActionFind = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.toolDocIn = new System.Windows.Forms.ToolStripButton();
        this.toolDocOut = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.toolDocNal = new System.Windows.Forms.ToolStripButton();
        this.toolDocOb = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.toolManufact = new System.Windows.Forms.ToolStripButton();
        this.toolProvider = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.toolGroup = new System.Windows.Forms.ToolStripButton();
        this.toolComponent = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
        this.toolProduct = new System.Windows.Forms.ToolStripButton();
        this.toolStore = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
        this.toolHelp = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
        this.toolExit = new System.Windows.Forms.ToolStripButton();
        this.picBox = new System.Windows.Forms.PictureBox();
        this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
        this.menuPathDB = new System.Windows.Forms.ToolStripMenuItem();
        this.menuStrip1.SuspendLayout();
        this.statusStrip1.SuspendLayout();
        this.toolStrip1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)this.picBox).BeginInit();
        base.SuspendLayout();
        this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[9] { this.menuFile, this.операцииToolStripMenuItem, this.отчетыToolStripMenuItem, this.отчетыToolStripMenuItem1, this.аналитикаToolStripMenuItem, this.справочникToolStripMenuItem, this.параметрыToolStripMenuItem, this.сервисToolStripMenuItem, this.сведенияОСистемеToolStripMenuItem });
        this.menuStrip1.Location = new System.Drawing.Point(0, 0);
        this.menuStrip1.Name = "menuStrip1";
        this.menuStrip1.Size = new System.Drawing.Size(664, 24);
        this.menuStrip1.TabIndex = 0;
        this.menuStrip1.Text = "menuStrip1";
        this.menuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[3] { this.menuPage, this.toolStripMenuItem1, this.menuExit });
        this.menuFile.Name = "menuFile";
        this.menuFile.Size = new System.Drawing.Size(48, 20);
        this.menuFile.Text = "Файл";
        this.menuPage.Image = (System.Drawing.Image)resources.GetObject("menuPage.Image");
        this.menuPage.Name = "menuPage";
        this.menuPage.Size = new System.Drawing.Size(204, 22);
        this.menuPage.Text = "Параметры страницы...";
        this.menuPage.Click += new System.EventHandler(menuPage_Click);
        this.toolStripMenuItem1.Name = "toolStripMenuItem1";
        this.toolStripMenuItem1.Size = new System.Drawing.Size(201, 6);
        this.menuExit.Image = (System.Drawing.Image)resources.GetObject("menuExit.Image");
        this.menuExit.Name = "menuExit";
        this.menuExit.Size = new System.Drawing.Size(204, 22);
        this.menuExit.Text = "Выход";
        this.menuExit.Click += new System.EventHandler(menuExit_Click);
        this.операцииToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[4] { this.menuActionInput, this.menuActionOutput, this.toolStripMenuItem2, this.menuActionFind });
        this.операцииToolStripMenuItem.Name = "операцииToolStripMenuItem";
        this.операцииToolStripMenuItem.Size = new System.Drawing.Size(70, 20);
        this.операцииToolStripMenuItem.Text = "Запчасти";
        this.menuActionInput.Name = "menuActionInput";
        this.menuActionInput.Size = new System.Drawing.Size(214, 22);
        this.menuActionInput.Text = "Поступление запчастей...";
        this.menuActionInput.Click += new System.EventHandler(menuActionInput_Click);
        this.menuActionOutput.Name = "menuActionOutput";
        this.menuActionOutput.Size = new System.Drawing.Size(214, 22);
        this.menuActionOutput.Text = "Списание запчастей...";
        this.menuActionOutput.Click += new System.EventHandler(menuActionOutput_Click);
        this.toolStripMenuItem2.Name = "toolStripMenuItem2";
        this.toolStripMenuItem2.Size = new System.Drawing.Size(211, 6);
        this.menuActionFind.Name = "menuActionFind";
        this.menuActionFind.Size = new System.Drawing.Size(214, 22);
        this.menuActionFind.Text = "Наличие запчастей...";
        this.menuActionFind.Click += new System.EventHandler(menuActionFind_Click);
        this.отчетыToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[3] { this.menuNaclIn, this.menuNaclOut, this.menuAct });
        this.отчетыToolStripMenuItem.Name = "отчетыToolStripMenuItem";
        this.отчетыToolStripMenuItem.Size = new System.Drawing.Size(82, 20);
        this.отчетыToolStripMenuItem.Text = "Документы";
        this.menuNaclIn.Name = "menuNaclIn";
        this.menuNaclIn.Size = new System.Drawing.Size(210, 22);
        this.menuNaclIn.Text = "Приходные накладные...";
        this.menuNaclIn.Click += new System.EventHandler(menuNaclIn_Click);
        this.menuNaclOut.Name = "menuNaclOut";
        this.menuNaclOut.Size = new System.Drawing.Size(210, 22);
        this.menuNaclOut.Text = "Расходные накладные...";
        this.menuNaclOut.Click += new System.EventHandler(menuNaclOut_Click);
        this.menuAct.Name = "menuAct";
        this.menuAct.Size = new System.Drawing.Size(210, 22);
        this.menuAct.Text = "Акты...";
        this.menuAct.Click += new System.EventHandler(menuAct_Click);
        this.отчетыToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[2] { this.menuVedNal, this.menuObComp });
        this.отчетыToolStripMenuItem1.Name = "отчетыToolStripMenuItem1";
        this.отчетыToolStripMenuItem1.Size = new System.Drawing.Size(60, 20);
        this.отчетыToolStripMenuItem1.Text = "Отчеты";
        this.menuVedNal.Name = "menuVedNal";
        this.menuVedNal.Size = new System.Drawing.Size(205, 22);
        this.menuVedNal.Text = "Ведомость наличия...";
        this.menuVedNal.Click += new System.EventHandler(menuVedNal_Click);
        this.menuObComp.Name = "menuObComp";
        this.menuObComp.Size = new System.Drawing.Size(205, 22);
        this.menuObComp.Text = "Оборотная ведомость...";
        this.menuObComp.Click += new System.EventHandler(menuObComp_Click);
        this.аналитикаToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[8] { this.menuObProv, this.menuAnNom, this.toolStripMenuItem5, this.menuObProd, this.menuAnSpis, this.toolStripMenuItem8, this.menuAnPrim, this.menuAnDyn });
        this.аналитикаToolStripMenuItem.Name = "аналитикаToolStripMenuItem";
        this.аналитикаToolStripMenuItem.Size = new System.Drawing.Size(78, 20);
        this.аналитикаToolStripMenuItem.Text = "Аналитика";
        this.menuObProv.Name = "menuObProv";
        this.menuObProv.Size = new System.Drawing.Size(248, 22);
        this.menuObProv.Text = "Поступления от поставщиков...";
        this.menuObProv.Click += new System.EventHandler(menuObProv_Click);
        this.menuAnNom.Name = "menuAnNom";
        this.menuAnNom.Size = new System.Drawing.Size(248, 22);
        this.menuAnNom.Text = "Номенклатура поставок...";
        this.menuAnNom.Click += new System.EventHandler(menuAnNom_Click);
        this.toolStripMenuItem5.Name = "toolStripMenuItem5";
        this.toolStripMenuItem5.Size = new System.Drawing.Size(245, 6);
        this.menuObProd.Name = "menuObProd";
        this.menuObProd.Size = new System.Drawing.Size(248, 22);
        this.menuObProd.Text = "Статистика списаний...";
        this.menuObProd.Click += new System.EventHandler(menuObProd_Click);
        this.menuAnSpis.Name = "menuAnSpis";
        this.menuAnSpis.Size = new System.Drawing.Size(248, 22);
        this.menuAnSpis.Text = "Списание запчастей...";
        this.menuAnSpis.Click += new System.EventHandler(menuAnSpis_Click);
        this.toolStripMenuItem8.Name = "toolStripMenuItem8";
        this.toolStripMenuItem8.Size = new System.Drawing.Size(245, 6);
        this.menuAnPrim.Name = "menuAnPrim";
        this.menuAnPrim.Size = new System.Drawing.Size(248, 22);
        this.menuAnPrim.Text = "Применение запчастей...";
        this.menuAnPrim.Click += new System.EventHandler(menuAnPrim_Click);
        this.menuAnDyn.Name = "menuAnDyn";
        this.menuAnDyn.Size = new System.Drawing.Size(248, 22);
        this.menuAnDyn.Text = "Динамика цен...";
        this.menuAnDyn.Click += new System.EventHandler(menuAnDyn_Click);
        this.справочникToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[7] { this.menuManufact, this.menuProvider, this.menuCurrencies, this.menuUnits, this.toolStripMenuItem3, this.menuGroup, this.menuComponent });
        this.справочникToolStripMenuItem.Name = "справочникToolStripMenuItem";
        this.справочникToolStripMenuItem.Size = new System.Drawing.Size(94, 20);
        this.справочникToolStripMenuItem.Text = "Справочники";
        this.menuManufact.Name = "menuManufact";
        this.menuManufact.Size = new System.Drawing.Size(227, 22);
        this.menuManufact.Text = "Производители запчастей...";
        this.menuManufact.Click += new System.EventHandler(menuManufact_Click);
        this.menuProvider.Name = "menuProvider";
        this.menuProvider.Size = new System.Drawing.Size(227, 22);
        this.menuProvider.Text = "Поставщики запчастей...";
        this.menuProvider.Click += new System.EventHandler(menuProvider_Click);
        this.menuCurrencies.Name = "menuCurrencies";
        this.menuCurrencies.Size = new System.Drawing.Size(227, 22);
        this.menuCurrencies.Text = "Классификатор валют...";
        this.menuCurrencies.Click += new System.EventHandler(menuCurrencies_Click);
        this.menuUnits.Name = "menuUnits";
        this.menuUnits.Size = new System.Drawing.Size(227, 22);
        this.menuUnits.Text = "Единицы измерения...";
        this.menuUnits.Click += new System.EventHandler(menuUnits_Click);
        this.toolStripMenuItem3.Name = "toolStripMenuItem3";
        this.toolStripMenuItem3.Size = new System.Drawing.Size(224, 6);
        this.menuGroup.Name = "menuGroup";
        this.menuGroup.Size = new System.Drawing.Size(227, 22);
        this.menuGroup.Text = "Категории запчастей...";
        this.menuGroup.Click += new System.EventHandler(menuGroup_Click);
        this.menuComponent.Name = "menuComponent";
        this.menuComponent.Size = new System.Drawing.Size(227, 22);
        this.menuComponent.Text = "Справочник запчастей...";
        this.menuComponent.Click += new System.EventHandler(menuComponent_Click);
        this.параметрыToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[8] { this.menuProduct, this.menuDefects, this.toolStripMenuItem7, this.menuStore, this.menuPerson, this.toolStripMenuItem10, this.menuParam, this.menuUsers });
        this.параметрыToolStripMenuItem.Name = "параметрыToolStripMenuItem";
        this.параметрыToolStripMenuItem.Size = new System.Drawing.Size(78, 20);
        this.параметрыToolStripMenuItem.Text = "Настройка";
        this.menuProduct.Name = "menuProduct";
        this.menuProduct.Size = new System.Drawing.Size(182, 22);
        this.menuProduct.Text = "Объекты ремонта...";
        this.menuProduct.Click += new System.EventHandler(menuVehicles_Click);
        this.menuDefects.Name = "menuDefects";
        this.menuDefects.Size = new System.Drawing.Size(182, 22);
        this.menuDefects.Text = "Неисправности...";
        this.menuDefects.Click += new System.EventHandler(menuDefects_Click);
        this.toolStripMenuItem7.Name = "toolStripMenuItem7";
        this.toolStripMenuItem7.Size = new System.Drawing.Size(179, 6);
        this.menuStore.Name = "menuStore";
        this.menuStore.Size = new System.Drawing.Size(182, 22);
        this.menuStore.Text = "Структура склада...";
        this.menuStore.Click += new System.EventHandler(menuStore_Click);
        this.menuPerson.Name = "menuPerson";
        this.menuPerson.Size = new System.Drawing.Size(182, 22);
        this.menuPerson.Text = "Сотрудники...";
        this.menuPerson.Click += new System.EventHandler(menuPerson_Click);
        this.toolStripMenuItem10.Name = "toolStripMenuItem10";
        this.toolStripMenuItem10.Size = new System.Drawing.Size(179, 6);
        this.menuParam.Name = "menuParam";
        this.menuParam.Size = new System.Drawing.Size(182, 22);
        this.menuParam.Text = "Параметры...";
        this.menuParam.Click += new System.EventHandler(menuParam_Click);
        this.menuUsers.Name = "menuUsers";
        this.menuUsers.Size = new System.Drawing.Size(182, 22);
        this.menuUsers.Text = "Пользователи...";
        this.menuUsers.Click += new System.EventHandler(menuUsers_Click);
        this.сервисToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[3] { this.menuPathDB, this.toolStripMenuItem4, this.menuDelete });
        this.сервисToolStripMenuItem.Name = "сервисToolStripMenuItem";
        this.сервисToolStripMenuItem.Size = new System.Drawing.Size(59, 20);
        this.сервисToolStripMenuItem.Text = "Сервис";
        this.toolStripMenuItem4.Name = "toolStripMenuItem4";
        this.toolStripMenuItem4.Size = new System.Drawing.Size(191, 6);
        this.menuDelete.Image = (System.Drawing.Image)resources.GetObject("menuDelete.Image");
        this.menuDelete.Name = "menuDelete";
        this.menuDelete.Size = new System.Drawing.Size(194, 22);
        this.menuDelete.Text = "Удаление данных...";
        this.menuDelete.Click += new System.EventHandler(menuDelete_Click);
        this.сведенияОСистемеToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[4] { this.menuLicInfo, this.menuSystem, this.toolStripMenuItem6, this.menuAbout });
        this.сведенияОСистемеToolStripMenuItem.Name = "сведенияОСистемеToolStripMenuItem";
        this.сведенияОСистемеToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
        this.сведенияОСистемеToolStripMenuItem.Text = "Справка";
        this.menuLicInfo.Image = (System.Drawing.Image)resources.GetObject("menuLicInfo.Image");
        this.menuLicInfo.Name = "menuLicInfo";
        this.menuLicInfo.Size = new System.Drawing.Size(223, 22);
        this.menuLicInfo.Text = "Информация о лицензии...";
        this.menuLicInfo.Click += new System.EventHandler(menuLicInfo_Click);
        this.menuSystem.Image = (System.Drawing.Image)resources.GetObject("menuSystem.Image");
        this.menuSystem.Name = "menuSystem";
        this.menuSystem.Size = new System.Drawing.Size(223, 22);
        this.menuSystem.Text = "Сведения о системе...";
        this.menuSystem.Click += new System.EventHandler(menuSystem_Click);
        this.menuAbout.Image = (System.Drawing.Image)resources.GetObject("menuAbout.Image");
        this.menuAbout.Name = "menuAbout";
        this.menuAbout.Size = new System.Drawing.Size(223, 22);
        this.menuAbout.Text = "О программе...";
        this.menuAbout.Click += new System.EventHandler(menuAbout_Click);
        this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[5] { this.statusInfo, this.statusLic, this.statusUser, this.statusDate, this.statusTime });
        this.statusStrip1.Location = new System.Drawing.Point(0, 66);
        this.statusStrip1.Name = "statusStrip1";
        this.statusStrip1.Size = new System.Drawing.Size(664, 24);
        this.statusStrip1.TabIndex = 2;
        this.statusStrip1.Text = "statusStrip1";
        this.statusInfo.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
        this.statusInfo.Name = "statusInfo";
        this.statusInfo.Size = new System.Drawing.Size(209, 19);
        this.statusInfo.Spring = true;
        this.statusInfo.Text = "...";
        this.statusInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.statusLic.AutoSize = false;
        this.statusLic.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
        this.statusLic.Name = "statusLic";
        this.statusLic.Size = new System.Drawing.Size(80, 19);
        this.statusLic.Text = "FREE";
        this.statusUser.AutoSize = false;
        this.statusUser.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
        this.statusUser.Name = "statusUser";
        this.statusUser.Size = new System.Drawing.Size(140, 19);
        this.statusUser.Text = "Admin";
        this.statusDate.AutoSize = false;
        this.statusDate.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
        this.statusDate.Name = "statusDate";
        this.statusDate.Size = new System.Drawing.Size(130, 19);
        this.statusDate.Text = "01.01.2001";
        this.statusTime.AutoSize = false;
        this.statusTime.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
        this.statusTime.Name = "statusTime";
        this.statusTime.Size = new System.Drawing.Size(90, 19);
        this.statusTime.Text = "00:00:00";
        this.timerSec.Enabled = true;
        this.timerSec.Interval = 1000;
        this.timerSec.Tick += new System.EventHandler(timerSec_Tick);
        this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
        this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[22]
        {
            this.toolActionIn, this.toolActionOut, this.toolActionFind, this.toolStripSeparator1, this.toolDocIn, this.toolDocOut, this.toolStripSeparator2, this.toolDocNal, this.toolDocOb, this.toolStripSeparator3,
            this.toolManufact, this.toolProvider, this.toolStripSeparator4, this.toolGroup, this.toolComponent, this.toolStripSeparator5, this.toolProduct, this.toolStore, this.toolStripSeparator6, this.toolHelp,
            this.toolStripSeparator7, this.toolExit
        });
        this.toolStrip1.Location = new System.Drawing.Point(0, 24);
        this.toolStrip1.Name = "toolStrip1";
        this.toolStrip1.Size = new System.Drawing.Size(664, 39);
        this.toolStrip1.TabIndex = 1;
        this.toolStrip1.Text = "toolStrip1";
        this.toolActionIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolActionIn.Image = (System.Drawing.Image)resources.GetObject("toolActionIn.Image");
        this.toolActionIn.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolActionIn.Name = "toolActionIn";
        this.toolActionIn.Size = new System.Drawing.Size(36, 36);
        this.toolActionIn.Text = "Поступление запчастей...";
        this.toolActionIn.Click += new System.EventHandler(menuActionInput_Click);
        this.toolActionOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolActionOut.Image = (System.Drawing.Image)resources.GetObject("toolActionOut.Image");
        this.toolActionOut.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolActionOut.Name = "toolActionOut";
        this.toolActionOut.Size = new System.Drawing.Size(36, 36);
        this.toolActionOut.Text = "Списание запчастей...";
        this.toolActionOut.Click += new System.EventHandler(menuActionOutput_Click);
        this.toolActionFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolActionFind.Image = (System.Drawing.Image)resources.GetObject("toolActionFind.Image");
        this.toolActionFind.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolActionFind.Name = "toolActionFind";
        this.toolActionFind.Size = new System.Drawing.Size(36, 36);
        this.toolActionFind.Text = "Наличие запчастей...";
        this.toolActionFind.Click += new System.EventHandler(menuActionFind_Click);
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(6, 39);
        this.toolDocIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolDocIn.Image = (System.Drawing.Image)resources.GetObject("toolDocIn.Image");
        this.toolDocIn.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolDocIn.Name = "toolDocIn";
        this.toolDocIn.Size = new System.Drawing.Size(36, 36);
        this.toolDocIn.Text = "Приходные накладные...";
        this.toolDocIn.Click += new System.EventHandler(menuNaclIn_Click);
        this.toolDocOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolDocOut.Image = (System.Drawing.Image)resources.GetObject("toolDocOut.Image");
        this.toolDocOut.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolDocOut.Name = "toolDocOut";
        this.toolDocOut.Size = new System.Drawing.Size(36, 36);
        this.toolDocOut.Text = "Расходные накладные...";
        this.toolDocOut.Click += new System.EventHandler(menuNaclOut_Click);
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(6, 39);
        this.toolDocNal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolDocNal.Image = (System.Drawing.Image)resources.GetObject("toolDocNal.Image");
        this.toolDocNal.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolDocNal.Name = "toolDocNal";
        this.toolDocNal.Size = new System.Drawing.Size(36, 36);
        this.toolDocNal.Text = "Ведомость наличия...";
        this.toolDocNal.Click += new System.EventHandler(menuVedNal_Click);
        this.toolDocOb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolDocOb.Image = (System.Drawing.Image)resources.GetObject("toolDocOb.Image");
        this.toolDocOb.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolDocOb.Name = "toolDocOb";
        this.toolDocOb.Size = new System.Drawing.Size(36, 36);
        this.toolDocOb.Text = "Оборотная ведомость...";
        this.toolDocOb.Click += new System.EventHandler(menuObComp_Click);
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        this.toolStripSeparator3.Size = new System.Drawing.Size(6, 39);
        this.toolManufact.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolManufact.Image = (System.Drawing.Image)resources.GetObject("toolManufact.Image");
        this.toolManufact.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolManufact.Name = "toolManufact";
        this.toolManufact.Size = new System.Drawing.Size(36, 36);
        this.toolManufact.Text = "Производители запчастей...";
        this.toolManufact.Click += new System.EventHandler(menuManufact_Click);
        this.toolProvider.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolProvider.Image = (System.Drawing.Image)resources.GetObject("toolProvider.Image");
        this.toolProvider.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolProvider.Name = "toolProvider";
        this.toolProvider.Size = new System.Drawing.Size(36, 36);
        this.toolProvider.Text = "Поставщики запчастей...";
        this.toolProvider.Click += new System.EventHandler(menuProvider_Click);
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        this.toolStripSeparator4.Size = new System.Drawing.Size(6, 39);
        this.toolGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolGroup.Image = (System.Drawing.Image)resources.GetObject("toolGroup.Image");
        this.toolGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolGroup.Name = "toolGroup";
        this.toolGroup.Size = new System.Drawing.Size(36, 36);
        this.toolGroup.Text = "Категории запчастей...";
        this.toolGroup.Click += new System.EventHandler(menuGroup_Click);
        this.toolComponent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolComponent.Image = (System.Drawing.Image)resources.GetObject("toolComponent.Image");
        this.toolComponent.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolComponent.Name = "toolComponent";
        this.toolComponent.Size = new System.Drawing.Size(36, 36);
        this.toolComponent.Text = "Справочник запчастей...";
        this.toolComponent.Click += new System.EventHandler(menuComponent_Click);
        this.toolStripSeparator5.Name = "toolStripSeparator5";
        this.toolStripSeparator5.Size = new System.Drawing.Size(6, 39);
        this.toolProduct.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolProduct.Image = (System.Drawing.Image)resources.GetObject("toolProduct.Image");
        this.toolProduct.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolProduct.Name = "toolProduct";
        this.toolProduct.Size = new System.Drawing.Size(36, 36);
        this.toolProduct.Text = "Объекты ремонта...";
        this.toolProduct.Click += new System.EventHandler(menuVehicles_Click);
        this.toolStore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolStore.Image = (System.Drawing.Image)resources.GetObject("toolStore.Image");
        this.toolStore.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolStore.Name = "toolStore";
        this.toolStore.Size = new System.Drawing.Size(36, 36);
        this.toolStore.Text = "Структура склада...";
        this.toolStore.Click += new System.EventHandler(menuStore_Click);
        this.toolStripSeparator6.Name = "toolStripSeparator6";
        this.toolStripSeparator6.Size = new System.Drawing.Size(6, 39);
        this.toolHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolHelp.Image = (System.Drawing.Image)resources.GetObject("toolHelp.Image");
        this.toolHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolHelp.Name = "toolHelp";
        this.toolHelp.Size = new System.Drawing.Size(36, 36);
        this.toolHelp.Text = "О программе...";
        this.toolHelp.Click += new System.EventHandler(menuAbout_Click);
        this.toolStripSeparator7.Name = "toolStripSeparator7";
        this.toolStripSeparator7.Size = new System.Drawing.Size(6, 39);
        this.toolExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.toolExit.Image = (System.Drawing.Image)resources.GetObject("toolExit.Image");
        this.toolExit.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.toolExit.Name = "toolExit";
        this.toolExit.Size = new System.Drawing.Size(36, 36);
        this.toolExit.Text = "Выход";
        this.toolExit.Click += new System.EventHandler(menuExit_Click);
        this.picBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        this.picBox.Image = (System.Drawing.Image)resources.GetObject("picBox.Image");
        this.picBox.Location = new System.Drawing.Point(75, 68);
        this.picBox.Name = "picBox";
        this.picBox.Size = new System.Drawing.Size(120, 20);
        this.picBox.TabIndex = 5;
        this.picBox.TabStop = false;
        this.picBox.Visible = false;
        this.toolStripMenuItem6.Name = "toolStripMenuItem6";
        this.toolStripMenuItem6.Size = new System.Drawing.Size(220, 6);
        this.menuPathDB.Image = (System.Drawing.Image)resources.GetObject("menuPathDB.Image");
        this.menuPathDB.Name = "menuPathDB";
        this.menuPathDB.Size = new System.Drawing.Size(194, 22);
        this.menuPathDB.Text = "Выбор базы данных...";
        this.menuPathDB.Click += new System.EventHandler(menuPathDB_Click);
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(664, 90);
        base.Controls.Add(this.picBox);
        base.Controls.Add(this.statusStrip1);
        base.Controls.Add(this.toolStrip1);
        base.Controls.Add(this.menuStrip1);
        base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        base.IsMdiContainer = true;
        base.MainMenuStrip = this.menuStrip1;
        base.MinimumSize = new System.Drawing.Size(680, 124);
        base.Name = "FormMain";
        this.Text = "Запчасти 2023";
        base.WindowState = System.Windows.Forms.FormWindowState.Maximized;
        base.FormClosing += new System.Windows.Forms.FormClosingEventHandler(FormMain_FormClosing);
        base.Load += new System.EventHandler(FormMain_Load);
        base.Resize += new System.EventHandler(FormMain_Resize);
        this.menuStrip1.ResumeLayout(performLayout: false);
        this.menuStrip1.PerformLayout();
        this.statusStrip1.ResumeLayout(performLayout: false);
        this.statusStrip1.PerformLayout();
        this.toolStrip1.ResumeLayout(performLayout: false);
        this.toolStrip1.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)this.picBox).EndInit();
        base.ResumeLayout(performLayout: false);
        base.PerformLayout();
    }
}
