using System.Collections.Generic;
using System.IO;

/// <summary>
/// The program's string table. Its data was lost: it holds the strings whose value a job depends on,
/// and answers "ce.bhj(id)" for any other id, as the program's own literals do.
/// </summary>
internal static class StringTable
{
    private static readonly Dictionary<int, string> table = new Dictionary<int, string>
    {
        // Application name, folders, files and extensions
        [23815805] = "InventList",
        [23840417] = "InventList",
        [23840400] = "Settings",
        [23815785] = "InventList",
        [23816124] = ".config",
        [23815778] = "Contents",
        [23816106] = ".ivl",
        [23815765] = "History",
        [23816094] = ".ivh",
        // Separators and formats
        [23809941] = Path.DirectorySeparatorChar.ToString(),
        [23812856] = "\r\n",
        [23820103] = "\n",
        [23812115] = " ",
        [23818229] = "/",
        [23839426] = ":",
        [23840449] = "yyyyMMddHHmmssfff",
        [23820412] = "00000000",
        // Filters and sorts
        [23801297] = " = '",
        [23812828] = "'",
        [23807171] = " DESC",
        // Editors, rich text and printing: file filters, page-number format, date and time patterns
        [23810874] = "テキスト ファイル (*.txt)|*.txt|すべてのファイル (*.*)|*.*",
        [23820893] = "リッチ テキスト形式 (*.rtf)|*.rtf|すべてのファイル (*.*)|*.*",
        [23799685] = "Page {0} / {PageCount}",
        [23817426] = "yyyy/MM/dd HH:mm",
        [23817251] = "yyyy/MM/dd(ddd) HH:mm",
        [23817316] = "yyyy/M/d H:mm",
        [23817653] = "yyyy-MM-dd HH:mm:ss",
        [23817726] = "yyyy-MM-dd'T'HH:mm:ss",
        [23817689] = "yyyy年M月d日 H時m分",
        [23817522] = "yyyy年MM月dd日 HH時mm分ss秒",
        [23817485] = "M月d日(ddd) H:mm",
        [23817574] = "yy/MM/dd HH:mm",
        [23818063] = "yyyy/MM/dd HH:mm:ss",
        [23817549] = "yyyy年M月d日(dddd)",
        [23814836] = "yyyy年M月d日(ddd)",
        [23814814] = "yyyy年M月d日",
        [23814798] = "yyyy年MM月dd日",
        [23814904] = "gg y年M月d日",
        [23814888] = "M月d日(ddd)",
        [23814874] = "M月d日",
        [23817905] = "yyyy/MM/dd",
        [23814715] = "yyyy/M/d",
        [23814690] = "yy/MM/dd",
        [23814678] = "MM/dd",
        [23814659] = "yyyy-MM-dd",
        [23814752] = "yyyyMMdd",
        [23814737] = "yyyy年M月",
        [23815096] = "dddd",
        [23815077] = "ddd",
        [23815050] = "H時m分s秒",
        [23815163] = "HH時mm分ss秒",
        [23815138] = "HH:mm",
        [23815126] = "HH:mm:ss",
        [23815109] = "H:mm",
        [23814975] = "H:mm:ss",
        [23814963] = "tt h:mm",
        [23814951] = "tt h:mm:ss",
        [23814934] = "HHmmss",
        [23814920] = "HH時mm分",
        // Misc controls and dialogs: colour tooltip, date selector columns and formats, number formats, combo value member, image filter
        [23812025] = "R:{0} G:{1} B:{2}",
        [23818221] = "Value",
        [23818209] = "Text",
        [23818199] = "0000",
        [23818186] = "00",
        [23793733] = "#,##",
        [23794104] = "",
        [23794098] = "#",
        [23794090] = ".",
        [23794082] = "#.",
        [23794075] = "0.",
        [23839953] = "Value",
        [23820810] = "Image files (*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|All files (*.*)|*.*",
        // Print previews: the page box's "i/ n" separator, the zoom text's number format and "%"
        [23812121] = "/ ",
        [23812107] = "0",
        [23812099] = "%",
        // Tree window and phrase editor
        [23821147] = "PHRASE",
        [23806265] = "TITLE",
        [23812666] = "LEVELNO",
        [23806252] = "VALUEINDEX",
        [23806240] = "KEY",
        [23807439] = "PARTSNAME",
        [23819616] = "CONTENT",
        [23812608] = "PARENTLEVELNO",
        [23812722] = "PARENTVALUEINDEX",
        [23812700] = "PARENTKEY",
        [23812820] = "EXPANDED",
        [23812684] = "IMAGEKEY",
        [23812654] = "TREENODE",
        [23812809] = "LEVELNO DESC",
        [23812641] = "LEVELNO = ",
        [23812630] = "VALUEINDEX ASC",
        [23812999] = "KEY = '",
        [23812849] = "PARTSNAME = '",
        [23820379] = "-",
        [23816082] = ".ivt",
        [23816147] = "Phrases",
        [23821112] = " phrase files (*",
        [23821283] = ")|*",
        [23793741] = ",",
        [23842308] = "Column",
        // Link library: the record table's columns, the link tree's image keys (ExplorerControl's image list), the HTML file filter
        [23812675] = "TABLEFILE",
        [23813046] = "TABLESHEET",
        [23813032] = "TABLEREFNAME",
        [23813027] = "PARTCATEGORY",
        [23809747] = "treeRoot",
        [23809734] = "treeFolderClosed",
        [23809631] = "treeFolderOpen",
        [23809589] = "treeTxt",
        [23809576] = "treeFile",
        [23809570] = "treeWeb",
        [23809654] = "treeImgTxt",
        [23809557] = "treeDatedLinks",
        [23809540] = "treeUrl",
        [23809612] = "treeArrows",
        [23815564] = "HTML ファイル (*.htm;*.html)|*.htm;*.html|すべてのファイル (*.*)|*.*",
        // Options, target applications, the docked palette
        [23812488] = "1",
        [23810808] = "2",
        [23810800] = "3",
        [23793996] = "4",
        [23821310] = " content files (*",
        [23821269] = " history files (*",
        [23808642] = "MS UI Gothic",
        // Main program: the content file's caption columns (MainForm writes the same names)
        [23839014] = "PRIMARYCAPTION",
        [23838998] = "SECONDARYCAPTION",
        [23839100] = "STATUSBARVISIBLE",
        [23839215] = "TREEROOTTEXT",
        [23839195] = "TREESELECTEDPATH",
        [23839037] = "TREEAUTOEXPAND",
        // Clipboard history: the record kind column its table shares with the link library's
        [23813015] = "PARTTYPE",
    };

    internal static string GetString(int id)
    {
        string value;
        if (table.TryGetValue(id, out value))
        {
            return value;
        }
        return "ce.bhj(" + id + ")";
    }

    internal static string Get(int id)
    {
        return GetString(id);
    }
}
