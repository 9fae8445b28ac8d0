/*
 * Declares the web application's HttpApplication class. Its constructor and every application,
 * session and request event handler have empty bodies, so this class adds no behavior of its own
 * to startup, requests, errors or shutdown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using IDAutomation.AztecServerControl;

namespace AztecStreamCS
{
	/// <summary>
	/// Handlers for the application and session lifecycle events; as written, each handler body is
	/// empty.
	/// </summary>
	public class Global : System.Web.HttpApplication
	{

		public Global()
		{
			// Calls the empty designer method, so constructing the application object sets up
			// nothing further.
			InitializeComponent();
		}	


		protected void Application_Start(Object sender, EventArgs e)
		{

		}
	
		protected void Session_Start(Object sender, EventArgs e)
		{

		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{

		}

		protected void Application_Error(Object sender, EventArgs e)
		{

		}

		protected void Session_End(Object sender, EventArgs e)
		{

		}

		protected void Application_End(Object sender, EventArgs e)
		{

		}
		#region Web Form Designer generated code

		///		Required method for Designer support - do not modify
		///		the context of this method with the code editor.

		private void InitializeComponent()
		{	

		}
		#endregion
	}
}
