using System;

namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        public static byte[] Data() { if (!IsPopulated) {return null;} return Obfuscator.DeObfuscate(data, order, key); }
        /// <summary>
        /// Decoded during static initialization, so malformed Base64 would fail as a type
        /// initialization error on first use of the class, not inside Data().
        /// </summary>
        private static byte[] data = Convert.FromBase64String("crS9h+EmiVkTt3Gcpzsuu7HjQUFRuitv1d0FdoVukufpzBlcPal9qlBVA0tYUkBSQn2GPxHCIF+ooj3b6KIlzbiEMlmdLxlijvRory6pPZ799SfEEQUDl/l5F+WurbUmm7D1GikX/s6vh5wwynI9R4b17bJNfJVJljVlIaFsUXoAvYxZd1iM7CVPGeMyY3VDHUMPS+XCoaDKyJkG7JcOBj8wPzU3Ij85OHYXIyI+OSQ/Ii9nU1ZV1FdZVmbUV1xU1FdXVrLH/1/ZJdc2kE0NX3nE5K4SHqY2bshDo3YVF2bUV3RmW1BffNAe0KFbV1dXXn1QV1NTUVRXQEg+IiImJWx5eSFeCGbUV0dQVQNLdlLUV15m1FdSZtRXVlBffNAe0KE1MlNXZtekZnxQZtRS7WbUVfX2VVRXVFRXVGZbUF96djUzJCI/MD81NyIzdiY5Oj81L3gW8KERGyleCGZJUFUDS3VSTmZA3U/fiK8dOqNR/XRmVL5OaK4GX4U0OjN2JSI3ODI3JDJ2IjMkOyV2NzgydjU5ODI/Ij85OCV2OTB2IyUzJDc1Ij81M3YlIjciMzszOCIleGZAZkJQVQNSVUVbFyYmOjN2BDk5Inlm15VQXn1QV1NTUVRUZtfgTNflw8gsWvIR3Q2CQGFlnZJZG5hCP4d80B7QoVtXV1NTVmY0Z11mX1BVA0nT1dNNz2sRYaT/zRbYeoLnxkSO52YOugxSZNo+5dlLiDMlqTEIM+pJx41IEQa9U7sIL9J7vWD0ARoDui92NyUlIzszJXY3NTUzJiI3ODUzY2RnYmZlYAxBW2VjZmRmb2RnYmZ2OTB2Ij4zdiI+Mzh2NyYmOj81N2twMXbcZTyhW9SZiL31ea8FPA0y42z7ollYVsRd53dAeCKDaluNNEAP8VNfKkEWAEdIIoXh3XVtEfWDOVnLa6V9H35MnqiY4+9YjwhKgJ1r/ooodGOcc4OPWYA9gvRydUeh9/oTKEkaPQbAF9+SIjRdRtUX0WXc1wQzOj83ODUzdjk4diI+PyV2NTMkj2Apl9EDj/HP72QUrY6DJ8go9wThTevFFHJEfJFZS+Abygg1nh3WQWVgDGY0Z11mX1BVA1JQRVQDBWdFISF4NyYmOjN4NTk7eTcmJjozNTdSUEVUAwVnRWZHUFUDUlxFXBcmJp9PJKMLWIMpCc2kc1XsA9kbC1undjc4MnY1MyQiPzA/NTciPzk4diYsZtRXIGZYUFUDS1lXV6lSUlVUVzHZXuJ2oZ36enY5JuBpV2ba4RWZW1BffNAe0KFbV1dTU1ZV1FdXVgpmR1BVA1JcRVwXJiY6M3YfODV4Zx+OIMllQjP3IcKfe1RVV1ZX9dRXUGZZUFUDS0VXV6lSU2ZVV1epZksmOjN2BDk5InYVF2ZIQVtmYGZiZCY6M3YVMyQiPzA/NTciPzk4dhcjIj8wPzU3IjN2NC92NzgvdiY3JCLWQn2GPxHCIF+ooj3beBbwoREbKTozdh84NXhncGZyUFUDUl1FSxcmcGZyUFUDUl1FSxcmJjozdhUzJCJgzxp7LuG72s2KpSHNpCCEIWYZlyI+OSQ/Ii9nQGZCUFUDUlVFWxcmBvzcg4yyqoZfUWHmIyN3");
        private static int[] order = new int[] { 53,51,30,50,24,17,57,20,11,14,55,13,35,33,34,53,44,31,44,42,43,46,35,37,44,51,49,49,53,40,43,41,56,37,52,35,54,51,38,58,59,51,54,43,54,45,53,53,53,52,52,59,57,54,58,56,57,57,58,59,60 };
        private static int key = 86;

        public static readonly bool IsPopulated = true;
    }
}
