internal delegate void NotifyHandler(object sender, System.EventArgs e);
