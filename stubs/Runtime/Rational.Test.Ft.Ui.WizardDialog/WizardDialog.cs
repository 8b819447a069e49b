using System;
using System.Drawing;
using System.Windows.Forms;
using Message = Rational.Test.Ft.Util.Message;

namespace Rational.Test.Ft.Ui.WizardDialog
{
	/// <summary>
	/// The dialog that shows a wizard's pages one at a time: a banner with the page's title,
	/// description, error message and image, the page's control, and the Back, Next, Finish,
	/// Cancel and Help buttons.
	/// </summary>
	public class WizardDialog
	{
		private const int PAGE_IMAGES = 11;

		private readonly Wizard wizard;
		private readonly Form form = new Form();
		private readonly Label title = new Label();
		private readonly Label description = new Label();
		private readonly PictureBox picture = new PictureBox();
		private readonly Panel pageArea = new Panel();
		private readonly Button back = new Button();
		private readonly Button next = new Button();
		private readonly Button finish = new Button();
		private readonly Button cancel = new Button();
		private readonly Button help = new Button();
		private readonly ImageList images = new ImageList();
		private bool finished;
		private int current;

		public WizardDialog(Wizard wizard)
		{
			this.wizard = wizard;
			wizard.Dialog = this;
			for (int i = 0; i < PAGE_IMAGES; i++)
				images.Images.Add(new Bitmap(16, 16));
			images.ImageSize = new Size(48, 48);

			form.Text = Message.Fmt("ide.tool_title");
			form.ClientSize = new Size(560, 420);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.StartPosition = FormStartPosition.CenterScreen;
			form.MaximizeBox = false;
			form.MinimizeBox = false;
			form.ShowInTaskbar = false;

			title.Font = new Font(form.Font, FontStyle.Bold);
			title.SetBounds(8, 8, 480, 18);
			description.SetBounds(16, 28, 472, 34);
			picture.SetBounds(500, 8, 48, 48);
			pageArea.SetBounds(8, 66, 544, 310);
			form.Controls.AddRange(new Control[] { title, description, picture, pageArea });

			AddButton(back, "wizard.back", 152, delegate { Show(current - 1); });
			AddButton(next, "wizard.next", 232, delegate { Show(current + 1); });
			AddButton(finish, "wizard.finish", 312, delegate { Finish(); });
			AddButton(cancel, "wizard.cancel", 392, delegate { form.DialogResult = DialogResult.Cancel; });
			AddButton(help, "wizard.help", 472, delegate { Page().PerformHelp(); });
			form.AcceptButton = finish;
			form.CancelButton = cancel;
			// The pages are made, and the first one shown, with the dialog.
			wizard.AddPages();
			Show(0);
		}

		private void AddButton(Button button, string key, int x, EventHandler click)
		{
			button.Text = Message.Fmt(key);
			button.Name = key;
			button.SetBounds(x, 386, 75, 24);
			button.Click += click;
			form.Controls.Add(button);
		}

		public void HideHelpButton()
		{
			help.Visible = false;
		}

		/// <summary>
		/// True when the dialog was closed by Finish.
		/// </summary>
		public bool GetFinish()
		{
			return finished;
		}

		public DialogResult ShowDialog()
		{
			finished = false;
			return form.ShowDialog();
		}

		private WizardPage Page()
		{
			return (WizardPage)wizard.Pages[current];
		}

		private void Show(int index)
		{
			if (index < 0 || index >= wizard.Pages.Count)
				return;
			if (index != current && current < wizard.Pages.Count)
				Page().SetVisible(false);
			current = index;
			pageArea.Controls.Clear();
			WizardPage page = Page();
			if (page.Control != null)
			{
				page.Control.Dock = DockStyle.Fill;
				pageArea.Controls.Add(page.Control);
			}
			page.SetVisible(true);
			Update(page);
		}

		private void Finish()
		{
			foreach (WizardPage page in wizard.Pages)
				if (!page.PreProcessFinish())
					return;
			finished = true;
			form.DialogResult = DialogResult.OK;
		}

		internal void Update(WizardPage page)
		{
			if (wizard.Pages.Count == 0 || page != Page())
				return;
			title.Text = page.Title;
			description.Text = page.ErrorMessage != null && page.ErrorMessage.Length > 0 ? page.ErrorMessage : page.Description;
			description.ForeColor = page.ErrorMessage != null && page.ErrorMessage.Length > 0 ? Color.Red : form.ForeColor;
			picture.Image = images.Images[Math.Max(0, Math.Min(page.Image, PAGE_IMAGES - 1))];
			back.Enabled = current > 0;
			next.Enabled = page.CanFlipToNextPage();
			finish.Enabled = wizard.CanFinish();
		}
	}
}
