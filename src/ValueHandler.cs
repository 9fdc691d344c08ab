internal delegate void ValueHandler(object sender, ClipboardData data);
