/*
 * Holds a fixed PEM-encoded public key as a compile-time string constant for other code to read.
 */
namespace KryndorLauncher
{
    public static class SigningKey
    {
        /// <summary>
        /// Explicit newline characters keep the PEM header, body lines and footer on separate
        /// lines.
        /// </summary>
        public const string PublicKeyPem =
            "-----BEGIN PUBLIC KEY-----\n" +
            "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAE9m8Wi3yOi0xwJq39RJ2/zdWUX6H6\n" +
            "4jfB5A1UhJVkhVguc3oHS+3WqH1GT5nyJJnaaTRcRCkH8IrVerOEyA5PFA==\n" +
            "-----END PUBLIC KEY-----";
    }
}
