using System;
using System.Drawing;
using System.Windows.Forms;

namespace Comp
{
	/// <summary>
	/// Обработчик этапа запуска
	/// </summary>
	public delegate void InitPhaseHandler(object sender, int Phase);

	/// <summary>
	/// Splash that drives startup: shown, it raises phase 1; each StartDelay raises the next phase
	/// after the delay.
	/// </summary>
	public class FormInit : Form
	{
		private int _Phase;
		private Timer timerPhase;
		private PictureBox picIntro;
		private Label lblInfo;

		/// <summary>
		/// Очередной этап запуска
		/// </summary>
		public event InitPhaseHandler EventInitPhase;

		/// <summary>
		/// Конструктор
		/// </summary>
		public FormInit()
		{
			InitializeComponent();
			if (ClassU.ImageIntro != null)
			{
				picIntro.Image = ClassU.ImageIntro;
			}
		}

		/// <summary>
		/// Показать текст этапа
		/// </summary>
		public void RefreshInfo(string s)
		{
			lblInfo.Text = s;
			lblInfo.Refresh();
		}

		/// <summary>
		/// Следующий этап через ms миллисекунд
		/// </summary>
		public void StartDelay(int ms)
		{
			timerPhase.Interval = ms;
			timerPhase.Start();
		}

		private void NextPhase()
		{
			_Phase++;
			if (EventInitPhase != null)
			{
				EventInitPhase(this, _Phase);
			}
		}

		private void FormInit_Shown(object sender, EventArgs e)
		{
			NextPhase();
		}

		private void timerPhase_Tick(object sender, EventArgs e)
		{
			timerPhase.Stop();
			NextPhase();
		}

		private void InitializeComponent()
		{
			timerPhase = new Timer();
			picIntro = new PictureBox();
			lblInfo = new Label();
			this.SuspendLayout();
			// 
			// timerPhase
			// 
			timerPhase.Tick += new EventHandler(timerPhase_Tick);
			// 
			// picIntro
			// 
			picIntro.Location = new Point(0, 0);
			picIntro.Name = "picIntro";
			picIntro.Size = new Size(400, 220);
			picIntro.SizeMode = PictureBoxSizeMode.Zoom;
			// 
			// lblInfo
			// 
			lblInfo.Location = new Point(12, 228);
			lblInfo.Name = "lblInfo";
			lblInfo.Size = new Size(376, 20);
			lblInfo.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// FormInit
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(400, 256);
			this.Controls.Add(picIntro);
			this.Controls.Add(lblInfo);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.ControlBox = false;
			this.Name = "FormInit";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Запчасти 2023";
			this.Shown += new EventHandler(FormInit_Shown);
			this.ResumeLayout(false);
		}
	}
}
