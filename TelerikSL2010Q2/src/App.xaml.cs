/*
 * Sets up the Silverlight application. The constructor wires the startup, exit and
 * unhandled-exception handlers before loading its XAML, and startup shows MainPage as the root
 * visual. Unhandled errors raised outside a debugger are marked handled and passed to the hosting
 * browser page as a script error.
 */
using System;
using System.Windows;

namespace TelerikSL2010Q2
{
    public partial class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
            this.Exit += this.Application_Exit;
            this.UnhandledException += this.Application_UnhandledException;

            this.InitializeComponent();
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = new MainPage();
        }

        private void Application_Exit(object sender, EventArgs e)
        {
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // With a debugger attached, the exception stays unhandled so the debugger can break on
            // it. Otherwise it is reported on a later dispatcher pass.
            if (!System.Diagnostics.Debugger.IsAttached)
            {
                e.Handled = true;
                Deployment.Current.Dispatcher.BeginInvoke(delegate() { ReportErrorToDOM(e); });
            }
        }

        private void ReportErrorToDOM(ApplicationUnhandledExceptionEventArgs e)
        {
            try
            {
                string errorMsg = e.ExceptionObject.Message + e.ExceptionObject.StackTrace;
                // Double quotes become single quotes and CRLF pairs become a literal backslash-n,
                // so the text fits inside the double-quoted script string below.
                errorMsg = errorMsg.Replace('"', '\'').Replace("\r\n", @"\n");

                System.Windows.Browser.HtmlPage.Window.Eval("throw new Error(\"Unhandled Error in Silverlight Application " + errorMsg + "\");");
            }
            catch (Exception)
            {
            }
        }
    }
}
