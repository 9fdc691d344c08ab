internal delegate void ErrorHandler(object sender, DeleteRequestArgs e);
