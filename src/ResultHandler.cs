internal delegate void ResultHandler(object sender, TreeNodeEventArgs e);
