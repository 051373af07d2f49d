/*
 * Compares two hash byte arrays by rendering each as text and comparing the resulting strings.
 */
using System;
using System.Security.Cryptography;

namespace ValtaTro.Utilities.Extensions
{
    public static class HashAlgorithmExtension
    {
        public static bool AreHashesSame(this HashAlgorithm hashAlgorithm, Byte[] firstHash, Byte[] secondHash)
        {
            // BitConverter writes bytes as hyphen-separated hex pairs, so {0x0A, 0xFF} becomes
            // "0A-FF"; equal strings therefore mean equal lengths and equal bytes.
            var firstHashString = BitConverter.ToString(firstHash);
            var secondHashString = BitConverter.ToString(secondHash);

            return (firstHashString == secondHashString);
        }
    }
}
