internal delegate void SelectionHandler(object sender, ItemActivatedArgs e);
