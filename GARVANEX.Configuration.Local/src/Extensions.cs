using System.IO;
using System.Security.Cryptography;

namespace GARVANEX.Configuration.Local
{
	/// <summary>
	/// Класс, содержащий расширения методов
	/// </summary>
	internal static class Extensions
	{
		/// <summary>
		/// Вычисляет хеш потока
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="hashAlgorithmName"></param>
		/// <returns></returns>
		public static byte[] ComputeHash(this Stream stream, string hashAlgorithmName)
		{
			// The algorithm is chosen by name through HashAlgorithm.Create; the instance is
			// disposed after a single use.
			using (var hashAlgorithm = HashAlgorithm.Create(hashAlgorithmName))
			{
				// Reads the stream from its current position to the end.
				return hashAlgorithm.ComputeHash(stream);
			}
		}

		/// <summary>
		/// Вычисляет хеш массива байт
		/// </summary>
		/// <param name="bytes"></param>
		/// <param name="hashAlgorithmName"></param>
		/// <returns></returns>
		public static byte[] ComputeHash(this byte[] bytes, string hashAlgorithmName)
		{
			using (var hashAlgorithm = HashAlgorithm.Create(hashAlgorithmName))
			{
				// The whole array is hashed; an empty array still yields a full-length digest.
				return hashAlgorithm.ComputeHash(bytes);
			}
		}
	}
}
