public delegate void ChangeHandler(object sender, TextEventArgs e);
