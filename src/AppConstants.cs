/*
 * Holds the program's shared strings and numbers as static fields of one class. Most are looked up
 * once from StringTable by numeric id while the class initializes, and a few strings are built by
 * joining earlier ones. Static initializers run in the order written, so a field built from
 * others, such as the file filters or AppConstant76, must stay below the fields it reads. Fields
 * marked readonly are fixed after initialization; those without readonly, such as PrintMargin, can
 * be reassigned at run time, and PrintSettings copies PrintMargin into its own defaults whenever
 * an instance is built. Nested classes group further keys, palette colors and a fixed list of five
 * names, and three helper methods run fresh lookups on each call to build strings or arrays.
 */
using System;
using System.Drawing;

/// <summary>
/// 문자열 및 상수 값을 저장하는 클래스.
/// </summary>
internal sealed class AppConstants {

  #region 문자열 상수

  /// <summary>
  /// Each lookup runs once, when the class is first initialized; if StringTable.GetString throws
  /// here, the runtime reports a TypeInitializationException and every later access to AppConstants
  /// fails as well.
  /// </summary>
  internal readonly static string AppName = StringTable.GetString(23815805);
  internal readonly static string SettingsFileName = StringTable.GetString(23815785);
  /// <summary>
  /// Looked up with the same id as SettingsFileName, so both fields hold whatever StringTable
  /// returns for that one id.
  /// </summary>
  internal readonly static string AppConstant03 = StringTable.GetString(23815785);
  internal readonly static string ContentFileName = StringTable.GetString(23815778);
  internal readonly static string HistoryFileName = StringTable.GetString(23815765);
  internal readonly static string SettingsFileExtension = StringTable.GetString(23816124);
  internal readonly static string AppConstant07 = StringTable.GetString(23816119);
  internal readonly static string ContentFileExtension = StringTable.GetString(23816106);
  internal readonly static string HistoryFileExtension = StringTable.GetString(23816094);
  internal readonly static string PhraseFileExtension = StringTable.GetString(23816082);
  internal readonly static string AppConstant11 = StringTable.GetString(23816070);
  internal readonly static string AppConstant12 = StringTable.GetString(23816185);
  internal readonly static string AppConstant13 = StringTable.GetString(23816172);
  internal readonly static string AppConstant14 = StringTable.GetString(23816160);
  internal readonly static string PhraseFileName = StringTable.GetString(23816147);
  internal readonly static string AppConstant16 = StringTable.GetString(23815992);
  internal readonly static string AppConstant17 = StringTable.GetString(23815206);
  internal readonly static string HtmlFileFilter = StringTable.GetString(23815564);
  internal readonly static string AppConstant19 = StringTable.GetString(23815451);
  internal readonly static string AppConstant20 = StringTable.GetString(23820956);
  internal readonly static string AppConstant21 = StringTable.GetString(23820861);
  internal readonly static string ImageFileFilter = StringTable.GetString(23820810);
  internal readonly static string TextFileFilter = StringTable.GetString(23810874);
  internal readonly static string RtfFileFilter = StringTable.GetString(23820893);

  /// <summary>
  /// Built as AppName, a lookup, the extension, a second lookup and the extension again; the second
  /// lookup id is shared with the two filters below. AppName and ContentFileExtension must already
  /// be initialized, which holds only because they are declared above.
  /// </summary>
  internal readonly static string ContentFileFilter =
    AppName + StringTable.GetString(23821310) + ContentFileExtension + StringTable.GetString(23821283) + ContentFileExtension;
  /// <summary>
  /// Same pattern as ContentFileFilter with HistoryFileExtension; only the first lookup id differs,
  /// and PhraseFileFilter below follows the same shape.
  /// </summary>
  internal readonly static string HistoryFileFilter =
    AppName + StringTable.GetString(23821269) + HistoryFileExtension + StringTable.GetString(23821283) + HistoryFileExtension;
  internal readonly static string PhraseFileFilter =
    AppName + StringTable.GetString(23821112) + PhraseFileExtension + StringTable.GetString(23821283) + PhraseFileExtension;

  internal readonly static string TreePathSeparator = StringTable.GetString(23809941);
  internal readonly static string LayoutTableName = StringTable.GetString(23821085);
  internal readonly static string AppConstant30 = StringTable.GetString(23821074);
  internal readonly static string OptionsTableName = StringTable.GetString(23821063);
  internal readonly static string TargetAppsTableName = StringTable.GetString(23821172);
  internal readonly static string LinkTableName = StringTable.GetString(23821152);
  internal readonly static string PhraseTableName = StringTable.GetString(23821147);
  internal readonly static string HistoryTableName = StringTable.GetString(23821130);
  internal readonly static string CaptionTableName = StringTable.GetString(23820472);
  internal readonly static string AppConstant37 = StringTable.GetString(23820462);
  internal readonly static string AppConstant38 = StringTable.GetString(23820445);
  internal readonly static string AppConstant39 = StringTable.GetString(23820432);
  internal readonly static string DateTimeFormat = StringTable.GetString(23818063);
  internal readonly static string ShortDateFormat = StringTable.GetString(23817905);
  internal readonly static string LongTimeFormat = StringTable.GetString(23815126);
  /// <summary>
  /// Looked up with the same id as AppConstant47, so the two fields hold the same lookup result.
  /// </summary>
  internal readonly static string AppConstant43 = StringTable.GetString(23815138);
  internal readonly static string AppConstant44 = StringTable.GetString(23820421);
  internal readonly static string AppConstant45 = StringTable.GetString(23820522);
  internal readonly static string AppConstant46 = StringTable.GetString(23820505);
  internal readonly static string AppConstant47 = StringTable.GetString(23815138);
  internal readonly static string AppConstant48 = StringTable.GetString(23815109);
  internal readonly static string AppConstant49 = StringTable.GetString(23820480);
  internal readonly static string AppConstant50 = StringTable.GetString(23820340);
  internal readonly static string OpenDialogTitle = StringTable.GetString(23820328);
  internal readonly static string SaveDialogTitle = StringTable.GetString(23820309);

  #endregion

  #region 기타

  /// <summary>
  /// 썸네일 크기.
  /// </summary>
  internal readonly static Size ThumbnailSize = new Size(48, 48);

  internal readonly static int AppConstant53 = 70;

  internal readonly static int AppConstant54 = 17;

  internal readonly static int AppConstant55 = 18;

  internal readonly static string IdFormat = StringTable.GetString(23820412);
  internal readonly static string AppConstant57 = StringTable.GetString(23820397);
  internal readonly static string IndexPathSeparator = StringTable.GetString(23820379);

  internal readonly static int MaxLabelLength = 1024;

  /// <summary>
  /// Not readonly: PrintSettings reads this value into its header height and four margin fields
  /// each time an instance is constructed, so assigning a new value here changes only instances
  /// created afterwards.
  /// </summary>
  internal static float PrintMargin = 30.0f;

  internal static int PageMargin = 60;

  /// <summary>
  /// From here down to AppConstant76 the fields are not readonly, so any code may replace them
  /// after initialization, and every reader sees whatever was assigned last.
  /// </summary>
  internal static string AppConstant62 = StringTable.GetString(23820371);
  internal static string AppConstant63 = StringTable.GetString(23820352);
  internal static string AppConstant64 = StringTable.GetString(23820725);
  internal static string AppConstant65 = StringTable.GetString(23820714);
  internal static string AppConstant66 = StringTable.GetString(23820701);
  internal static string AppConstant67 = StringTable.GetString(23820689);
  internal static string AppConstant68 = StringTable.GetString(23820677);
  internal static string AppConstant69 = StringTable.GetString(23820794);
  internal static string AppConstant70 = StringTable.GetString(23820783);
  internal static string AppConstant71 = StringTable.GetString(23820764);
  internal static string AppConstant72 = StringTable.GetString(23820752);
  internal static string AppConstant73 = StringTable.GetString(23820746);

  internal static int AppConstant74 = 30;

  internal static int AppConstant75 = 100;

  /// <summary>
  /// Computed once from AppName at initialization; because AppName is readonly, the joined value
  /// stays in step with it unless this field itself is reassigned.
  /// </summary>
  internal static string AppConstant76 = AppName + StringTable.GetString(23820600);

  internal readonly static string AppConstant77 = StringTable.GetString(23820595);
  internal readonly static string AppConstant78 = StringTable.GetString(23820573);
  internal readonly static string AppConstant79 = StringTable.GetString(23820558);
  internal readonly static string AppConstant80 = StringTable.GetString(23820669);
  internal readonly static string AppConstant81 = StringTable.GetString(23820659);
  internal readonly static string AppConstant82 = StringTable.GetString(23820647);
  internal readonly static string AppConstant83 = StringTable.GetString(23820626);

  // 날짜 범위 선택기의 표시 형식 (체크 박스 있음 / 없음).
  internal readonly static string CheckableDateFormat = "yyyy/MM/dd(ddd)";
  /// <summary>
  /// In .NET custom date formats "ddd" gives the current culture's abbreviated day name, the "/" in
  /// CheckableDateFormat is replaced by the culture's date separator, and characters such as 年 are
  /// copied literally.
  /// </summary>
  internal readonly static string DateFormat = "yyyy年MM月dd日(ddd)";

  internal static decimal AppConstant84 = 1024m;

  internal static string AppConstant85 = StringTable.GetString(23822013);
  internal static string AppConstant86 = StringTable.GetString(23821998);
  internal static string AppConstant87 = StringTable.GetString(23817251);
  internal static string AppConstant88 = StringTable.GetString(23821975);
  internal static string AppConstant89 = StringTable.GetString(23821872);

  #endregion

  #region 메서드

  /// <summary>
  /// 지정된 텍스트를 앞뒤 태그로 감싼다.
  /// </summary>
  /// <param name="text">감쌀 텍스트.</param>
  internal static string WrapInTags(string text) {
    // Because the result starts from String.Empty and is joined with +, a null text adds nothing,
    // and the result still holds the two surrounding lookups plus the trailing one.
    string result = String.Empty;
    result = result + StringTable.GetString(23807264) + text + StringTable.GetString(23807256);
    // Appended after the closing part, so the result is opening + text + closing + this string.
    result += StringTable.GetString(23807359);
    return result;
  }

  /// <summary>
  /// 네 개의 값을 구분자로 이어 붙인 문자열.
  /// </summary>
  internal static string BuildCombinedValue() {
    // The separator is fetched once and placed between the four values, giving three separators in
    // the result; values A, B, C, D with separator S produce "ASBSCSD".
    string separator = StringTable.GetString(23812856);
    return StringTable.GetString(23821833) + separator +
      StringTable.GetString(23821930) + separator +
      StringTable.GetString(23822251) + separator +
      StringTable.GetString(23822214);
  }

  /// <summary>
  /// 알려진 이름 목록.
  /// </summary>
  internal static string[] GetKnownNames() {
    // Returns a new 13-element array on each call and runs the lookups again every time, so a
    // caller may change its copy without affecting other callers.
    return new string[] {
      StringTable.GetString(23822273),
      StringTable.GetString(23822138),
      StringTable.GetString(23822131),
      StringTable.GetString(23822116),
      StringTable.GetString(23822109),
      StringTable.GetString(23822096),
      StringTable.GetString(23822089),
      StringTable.GetString(23822082),
      StringTable.GetString(23822203),
      StringTable.GetString(23822188),
      StringTable.GetString(23822181),
      StringTable.GetString(23822174),
      StringTable.GetString(23822167)
    };
  }

  #endregion

  #region 중첩 클래스

  /// <summary>
  /// Twelve keys looked up once when ConfigKeys is first initialized; the class has no instance
  /// members.
  /// </summary>
  internal sealed class ConfigKeys {
    internal readonly static string ConfigKey01 = StringTable.GetString(23814984);
    internal readonly static string ConfigKey02 = StringTable.GetString(23814301);
    internal readonly static string ConfigKey03 = StringTable.GetString(23814386);
    internal readonly static string ConfigKey04 = StringTable.GetString(23814343);
    internal readonly static string ConfigKey05 = StringTable.GetString(23814164);
    internal readonly static string ConfigKey06 = StringTable.GetString(23814249);
    internal readonly static string ConfigKey07 = StringTable.GetString(23814590);
    internal readonly static string ConfigKey08 = StringTable.GetString(23814547);
    internal readonly static string ConfigKey09 = StringTable.GetString(23814624);
    internal readonly static string ConfigKey10 = StringTable.GetString(23814453);
    internal readonly static string ConfigKey11 = StringTable.GetString(23814410);
    internal readonly static string ConfigKey12 = StringTable.GetString(23814495);
  }

  internal sealed class PaletteColors {
    /// <summary>
    /// FromArgb with three arguments sets alpha to 255, so all three colors are fully opaque; A and
    /// B each fall 16 below white in one channel, for example A is (239, 255, 255).
    /// </summary>
    internal readonly static Color PaletteColorA = Color.FromArgb(239, 255, 255);
    internal readonly static Color PaletteColorB = Color.FromArgb(255, 255, 239);
    internal readonly static Color PaletteColorC = Color.FromArgb(255, 128, 192);
  }

  internal sealed class KeyGroup {
    /// <summary>
    /// This instance array refers to static fields declared below it. C# runs static initializers
    /// before any instance is built, so each new KeyGroup gets the five looked-up names in this
    /// order rather than nulls. Each KeyGroup gets its own array, so changing one element leaves
    /// other instances untouched.
    /// </summary>
    internal readonly string[] KeyGroupList = new string[] {
      KeyGroupName01, KeyGroupName02, KeyGroupName03, KeyGroupName04, KeyGroupName05
    };

    internal KeyGroup() {
    }

    internal readonly static string KeyGroupName01 = StringTable.GetString(23815852);
    internal readonly static string KeyGroupName02 = StringTable.GetString(23815843);
    internal readonly static string KeyGroupName03 = StringTable.GetString(23815820);
    internal readonly static string KeyGroupName04 = StringTable.GetString(23815814);
    internal readonly static string KeyGroupName05 = StringTable.GetString(23815931);
  }

  internal sealed class EmptyHolderA {
  }

  internal sealed class EmptyHolderB {
  }

  internal sealed class MessageKeys {
    internal readonly static string MessageKey01 = StringTable.GetString(23815914);
    internal readonly static string MessageKey02 = StringTable.GetString(23815903);
    internal readonly static string MessageKey03 = StringTable.GetString(23815882);
    internal readonly static string MessageKey04 = StringTable.GetString(23815733);
    internal readonly static string MessageKey05 = StringTable.GetString(23815718);
    internal readonly static string MessageKey06 = StringTable.GetString(23815707);
    internal readonly static string MessageKey07 = StringTable.GetString(23815690);
    /// <summary>
    /// The only non-string member here: a fixed int of 16 kept alongside seven looked-up keys.
    /// </summary>
    internal readonly static int MessageLimit = 16;
  }

  #endregion
}
