/// <summary>
/// The program's licence: the registered name, organisation and key that CodeEntryDialog checks a code against.
/// No licence ships with this build: it holds none and makes no key, so no code matches.
/// </summary>
internal sealed class LicenseManager
{
    private string licenseName;
    private string licenseOrganization;
    private string licenseKey;

    internal string GetLicenseName()
    {
        return this.licenseName;
    }

    internal string GetLicenseOrganization()
    {
        return this.licenseOrganization;
    }

    internal string GetLicenseKey()
    {
        return this.licenseKey;
    }
}
