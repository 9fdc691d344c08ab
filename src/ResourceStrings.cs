/// <summary>
/// メッセージ リソース クラスです。
/// </summary>
internal static class ResourceStrings
{
    /// <summary>
    /// Each accessor returns a fixed Japanese literal, so every call yields the same text and no
    /// culture or resource lookup takes place; this one asks whether to save.
    /// </summary>
    internal static string GetResourceText01()
    {
        return "保存しますか？";
    }

    /// <summary>
    /// Asks the user to enter the data folder path.
    /// </summary>
    internal static string GetResourceText02()
    {
        return "データフォルダのパスを入力してください。";
    }

    /// <summary>
    /// Two duplicate-name warnings: this one says diagrams containing the item cannot be drawn,
    /// while the next refers to a name stored earlier.
    /// </summary>
    internal static string GetResourceText03()
    {
        return "この項目名は他の項目名と重複しているため、この項目を含むダイヤグラムは描画できません。";
    }

    internal static string GetResourceText04()
    {
        return "この項目名は前に記憶された項目名と重複しています。";
    }

    /// <summary>
    /// A single word meaning confirmation rather than a full sentence.
    /// </summary>
    internal static string GetResourceText05()
    {
        return "確認";
    }

    /// <summary>
    /// Texts 06 to 16 prompt for settings in turn: heading category, order and item name, a file
    /// name, then heading output format, unit, period and method, print method, input format and
    /// input unit; only 12 lacks a closing full stop.
    /// </summary>
    internal static string GetResourceText06()
    {
        return "見出しのカテゴリを入力してください。";
    }

    internal static string GetResourceText07()
    {
        return "見出しのオーダーを入力してください。";
    }

    internal static string GetResourceText08()
    {
        return "見出しの項目名を入力してください。";
    }

    internal static string GetResourceText09()
    {
        return "ファイル名を入力してください。";
    }

    internal static string GetResourceText10()
    {
        return "見出しの出力形式を選択してください。";
    }

    internal static string GetResourceText11()
    {
        return "見出しの出力単位を選択してください。";
    }

    internal static string GetResourceText12()
    {
        return "見出しの出力期間を入力してください";
    }

    internal static string GetResourceText13()
    {
        return "見出しの出力方法を選択してください。";
    }

    internal static string GetResourceText14()
    {
        return "見出しの印字方法を選択してください。";
    }

    internal static string GetResourceText15()
    {
        return "見出しの入力形式を選択してください。";
    }

    internal static string GetResourceText16()
    {
        return "見出しの入力単位を選択してください。";
    }

    /// <summary>
    /// Texts 17 to 22 report file problems: read error, write error, no values stored, invalid line
    /// endings, too few values and invalid values.
    /// </summary>
    internal static string GetResourceText17()
    {
        return "ファイルの読み込みにエラーが発生しました。";
    }

    internal static string GetResourceText18()
    {
        return "ファイルの書き込みにエラーが発生しました。";
    }

    internal static string GetResourceText19()
    {
        return "ファイルに値が保存されていません。";
    }

    internal static string GetResourceText20()
    {
        return "ファイルの改行コードが不正です。";
    }

    internal static string GetResourceText21()
    {
        return "ファイルに値が不足しています。";
    }

    internal static string GetResourceText22()
    {
        return "ファイルの値が不正です。";
    }

    /// <summary>
    /// Texts 23 and 24 ask for the revision author and creation date.
    /// </summary>
    internal static string GetResourceText23()
    {
        return "改定情報の作成者を入力してください。";
    }

    internal static string GetResourceText24()
    {
        return "改定情報の作成日を入力してください。";
    }

    /// <summary>
    /// Texts 25 to 40 say a setting cannot be converted to a string, following the same field order
    /// as the prompts, then the revision author and date, then three paths: data folder, user
    /// interface and print template.
    /// </summary>
    internal static string GetResourceText25()
    {
        return "見出しのカテゴリが文字列に変換できません。";
    }

    internal static string GetResourceText26()
    {
        return "見出しのオーダーが文字列に変換できません。";
    }

    internal static string GetResourceText27()
    {
        return "見出しの項目名が文字列に変換できません。";
    }

    internal static string GetResourceText28()
    {
        return "ファイル名が文字列に変換できません。";
    }

    internal static string GetResourceText29()
    {
        return "見出しの出力形式が文字列に変換できません。";
    }

    internal static string GetResourceText30()
    {
        return "見出しの出力単位が文字列に変換できません。";
    }

    internal static string GetResourceText31()
    {
        return "見出しの出力期間が文字列に変換できません。";
    }

    internal static string GetResourceText32()
    {
        return "見出しの出力方法が文字列に変換できません。";
    }

    internal static string GetResourceText33()
    {
        return "見出しの印刷方法が文字列に変換できません。";
    }

    internal static string GetResourceText34()
    {
        return "見出しの入力形式が文字列に変換できません。";
    }

    internal static string GetResourceText35()
    {
        return "見出しの入力単位が文字列に変換できません。";
    }

    internal static string GetResourceText36()
    {
        return "改定情報の作成者が文字列に変換できません。";
    }

    internal static string GetResourceText37()
    {
        return "改定情報の作成日が文字列に変換できません。";
    }

    internal static string GetResourceText38()
    {
        return "データフォルダのパスが文字列に変換できません。";
    }

    internal static string GetResourceText39()
    {
        return "ユーザーインターフェースのパスが文字列に変換できません。";
    }

    internal static string GetResourceText40()
    {
        return "印刷テンプレートパスが文字列に変換できません。";
    }

    /// <summary>
    /// Reports that a spreadsheet application could not be started.
    /// </summary>
    internal static string GetResourceText41()
    {
        return "Excelが起動できません。";
    }

    /// <summary>
    /// Texts 42 to 50 are the numeric counterparts of the conversion messages and cover every
    /// heading field except item name and file name; 51 is the date conversion of the revision
    /// date.
    /// </summary>
    internal static string GetResourceText42()
    {
        return "見出しのカテゴリが数値に変換できません。";
    }

    internal static string GetResourceText43()
    {
        return "見出しのオーダーが数値に変換できません。";
    }

    internal static string GetResourceText44()
    {
        return "見出しの出力形式が数値に変換できません。";
    }

    internal static string GetResourceText45()
    {
        return "見出しの出力単位が数値に変換できません。";
    }

    internal static string GetResourceText46()
    {
        return "見出しの出力期間が数値に変換できません。";
    }

    internal static string GetResourceText47()
    {
        return "見出しの出力方法が数値に変換できません。";
    }

    internal static string GetResourceText48()
    {
        return "見出しの印刷方法が数値に変換できません。";
    }

    internal static string GetResourceText49()
    {
        return "見出しの入力形式が数値に変換できません。";
    }

    internal static string GetResourceText50()
    {
        return "見出しの入力単位が数値に変換できません。";
    }

    internal static string GetResourceText51()
    {
        return "改定情報の作成日を日付に変換できません。";
    }

    /// <summary>
    /// Texts 52 to 58 report that a file is missing, that its creator or version does not match,
    /// that a cell or sheet was not found, or that a file could not be opened or deleted; 58 has no
    /// full stop.
    /// </summary>
    internal static string GetResourceText52()
    {
        return "ファイルが見つかりませんでした。";
    }

    internal static string GetResourceText53()
    {
        return "このファイルの作成者は、ｼﾞｪﾒｼｭﾀｰｸｯｷﾝｸﾞ作成者と異なるため、開くことができません。";
    }

    internal static string GetResourceText54()
    {
        return "このファイルのバージョンは、ｼﾞｪﾒｼｭﾀｰｸｯｷﾝｸﾞ作成者と異なるため、開くことができません。";
    }

    internal static string GetResourceText55()
    {
        return "セルが見つかりませんでした。";
    }

    internal static string GetResourceText56()
    {
        return "ｼｰﾄが見つかりませんでした。";
    }

    internal static string GetResourceText57()
    {
        return "ファイルを開くことができませんでした。";
    }

    internal static string GetResourceText58()
    {
        return "ファイルを削除することができませんでした";
    }

    /// <summary>
    /// Texts 59 to 62 are fragments, not sentences: 59 is a field label for the total copies
    /// delivered, and 60 to 62 are endings that read correctly only after a field name, so 59
    /// followed by 60 gives 総納本部数が重複しています。, and 61 ends with a comma that leads into a further
    /// clause.
    /// </summary>
    internal static string GetResourceText59()
    {
        return "総納本部数";
    }

    internal static string GetResourceText60()
    {
        return "が重複しています。";
    }

    internal static string GetResourceText61()
    {
        return "を入力しなかったため、";
    }

    internal static string GetResourceText62()
    {
        return "は計算不能となりました。";
    }

    /// <summary>
    /// A general message that the input value is invalid.
    /// </summary>
    internal static string GetResourceText63()
    {
        return "入力値が不正です。";
    }
}
