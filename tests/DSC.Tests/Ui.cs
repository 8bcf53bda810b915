using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The programs keep one working directory and open modal windows, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DSC.Tests
{
	/// <summary>
	/// Drives the forms as a user does: sets their controls, runs their click handlers and
	/// answers the windows they open. Each test gets a fresh working directory holding
	/// ThermodynamicConstants.csv, and a culture whose decimal mark is '.'.
	/// </summary>
	public abstract class Ui : IDisposable
	{
		private readonly string startDirectory = Environment.CurrentDirectory;

		protected Ui()
		{
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			string dir = Path.Combine(Path.GetTempPath(), "dsc-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ThermodynamicConstants.csv"),
				Path.Combine(dir, "ThermodynamicConstants.csv"));
			Environment.CurrentDirectory = dir;
		}

		public void Dispose()
		{
			foreach (Form f in Forms())
				f.Dispose();
			string dir = Environment.CurrentDirectory;
			Environment.CurrentDirectory = startDirectory;
			Directory.Delete(dir, true);
		}

		protected static List<Form> Forms()
		{
			List<Form> forms = new List<Form>();
			foreach (Form f in Application.OpenForms)
				forms.Add(f);
			return forms;
		}

		protected static T Get<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		protected static void Set(object owner, string name, object value)
		{
			owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
		}

		protected static object Call(object owner, string method, params object[] args)
		{
			try
			{
				Type[] types = Array.ConvertAll(args, a => a == null ? typeof(object) : a.GetType());
				return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, types, null).Invoke(owner, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Clicks the button or menu whose Click handler is named handler.
		/// </summary>
		protected static void Click(object form, string handler)
		{
			Call(form, handler, null, EventArgs.Empty);
		}

		protected static void Tick(object form, string checkBox, bool on)
		{
			Get<CheckBox>(form, checkBox).Checked = on;
		}

		protected static void Type(object form, string textBox, object text)
		{
			Get<Control>(form, textBox).Text = Convert.ToString(text, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Runs action while answering the modal windows it opens. answer is given each new one
		/// and returns true when it has dealt with it; the others, message boxes, are closed.
		/// Returns the titles of the windows that were closed.
		/// </summary>
		protected static List<string> Answering(Action action, Func<Form, bool> answer = null)
		{
			List<string> closed = new List<string>();
			List<Form> seen = new List<Form>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 20;
			timer.Tick += delegate
			{
				foreach (Form f in Forms())
				{
					if (!f.Modal || !f.Visible || seen.Contains(f))
						continue;
					seen.Add(f);
					if (answer == null || !answer(f))
					{
						closed.Add(f.Text);
						f.Close();
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
				timer.Dispose();
			}
			return closed;
		}
	}
}
