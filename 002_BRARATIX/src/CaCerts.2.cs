using System.Security.Cryptography.X509Certificates;

namespace BRARATIX
{
    public static partial class CaCerts
    {
    }
}
