internal delegate void ItemHandler(object sender, ValueHolder2 e);
