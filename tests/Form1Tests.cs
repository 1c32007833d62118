/*
 * Runs Form1 on its own STA thread and checks two things: the program's entry point opens the form
 * and exits with code zero, and the button writes a lowercase hex hash of the code box into the
 * hash box.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using WelvaVio;
using Xunit;

namespace WelvaVio.Tests
{
    public class Form1Tests
    {
        private static void OnSta(ThreadStart body)
        {
            // Assigned inside the thread so an exception from the body fails the test through
            // Assert.Null rather than escaping the worker thread.
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            // Windows Forms needs a single-threaded apartment, and this must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            Assert.Null(error);
        }

        [Fact]
        public void StartOpensTheFormAndExitsWithZero()
        {
            OnSta(() =>
            {
                Form1 opened = null;
                // Idle fires once the message loop runs, so the form exists; the null check closes
                // it only once.
                Application.Idle += (sender, e) =>
                {
                    if (opened == null && Application.OpenForms.Count > 0)
                    {
                        opened = (Form1)Application.OpenForms[0];
                        opened.Close();
                    }
                };
                // The entry point is invoked with no arguments, and its integer result comes back
                // boxed as an object.
                object code = typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
                Assert.Equal(0, code);
                Assert.NotNull(opened);
            });
        }

        [Fact]
        public void ButtonPutsTheMd5OfTheCodeIntoTheHashBox()
        {
            OnSta(() =>
            {
                using (Form1 form = new Form1())
                {
                    form.Show();
                    // Controls looks names up only among the form's direct children.
                    form.Controls["textBox3"].Text = "abc";
                    ((Button)form.Controls["button1"]).PerformClick();
                    Assert.Equal("900150983cd24fb0d6963f7d28e17f72", form.Controls["textBox1"].Text);
                }
            });
        }
    }
}
