/*
 * Stand-in for the licence host and its client library (LicenseClient.dll; Mono maps it here
 * through OneTouchPhoto.exe.config). The program asks QueryLicense whether the host named by
 * [SETTINGS] LicenseHost in 1-TouchPhoto.ini (default "localhost", this machine) licenses the
 * product. These machines have no licence host, so every query is refused: it answers 0 whatever
 * the host, product, settings, environment or date.
 */
int QueryLicense(const char *host, const char *product)
{
    (void)host;
    (void)product;
    return 0;
}
