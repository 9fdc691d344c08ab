internal delegate void RequestHandler(object sender, ColorEventArgs e);
