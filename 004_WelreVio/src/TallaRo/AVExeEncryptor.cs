using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace TallaRo
{
  internal static class AVExeEncryptor
  {
    // a fully random password, encrypted with the RSA key of the asrinfo.ymlx resource (the project's own key material)
    private const string Password = @"kvsf2i1M4oGUum6CUPdRYJyoeASulU3lYJuQOf4JWOVICp8jk3b6cV8L8rr2pcwu3JcYFYQQ/9stDCisNPQTm+Q+fEVgS3pvsAh03D8Mnmd3+lXbhs9WuxCnRkMt8W7/GaHkFNUGN68gZQN0a7FfLQZ/vSAt4Jp9lDEXJesd81l5m6nXicFdmh7TU5DWBx3OMWnavqMl+c8x5e+gLoaCvzQIraBW5kos/rC1d5HUoxb0NRVTk//Rv2Ui2ytEOOv9wAII92EmD6gVrJTZcwZHQTtJCrAigLdEDiGT1knSxKnRC0sX6buSScrwPEqHZJ/azCwRN8/Xgd3nOoKHYZaQeA==";
    // a fully random salt
    private const string Salt = @"aQJh+K9iwbSIcompK7EhpkvhMrWHtl9gnoxU+okvcMVY8rgwfqX1zkUtKdxsvPBSevJZk5XUuhwfDQ8ag7yU2IY2Kl0qfTx1mCSIN0l6syyKV7wJ01a7ECJ7k1YVjK3u3t1dSWDljvTQ7XG/8Ts88wRk8W6bghZZIZ9L/pvRDldx2MBzICx2psN0BhS49I+75FykHQit+m2SnwpO7SDf8Yd40a+IPYKcWrJjpijuTJZeBMtaEbnJEWHM4ImA6uxTRZCZRC2xBFIPvmC9p9Pc72npoIbTu5vXvCBpJfE0gwxJ+81LGHeSdScKphgebOBJp1PJqHA/8l53PPkpJpzsOQ==";
    // initial vector for cryption algoriths
    private static readonly byte[] InitVector = Encoding.ASCII.GetBytes("#q%HTY@FNrebfve=");

    private const int KeySize = 256;

    // note that this function uses FormatExceptions and ApplicationExceptions to provide
    // detailed exception messages - remember to do not expose them to end user
    private static RSAParameters LoadExportParameters()
    {
      // try loading the resources
      string exportParametersResource = typeof(AVExeEncryptor).Assembly.GetManifestResourceNames().FirstOrDefault(m => m.EndsWith(@"asrinfo.ymlx"));
      using (Stream resourceStream = typeof(AVExeEncryptor).Assembly.GetManifestResourceStream(exportParametersResource))
      {
        // check the resources
        if (resourceStream == null)
        {
          throw new ApplicationException(@"Missing required resources to export PribeTec Executor binary.");
        }

        // check the magic word
        byte[] resourceMagicWord = Encoding.ASCII.GetBytes(@"AVS");
        resourceStream.Read(resourceMagicWord, 0, resourceMagicWord.Length);
        if (!Encoding.ASCII.GetString(resourceMagicWord).Equals(@"AVS"))
        {
          throw new FormatException();
        }

        // check the version
        byte[] resourceVersion = new byte[4];
        resourceStream.Read(resourceVersion, 0, 4);
        if (BitConverter.ToInt32(resourceVersion, 0) != 1)
        {
          throw new FormatException();
        }

        // read the export parameters
        RSAParameters resultRSAParameters = new RSAParameters();
        object resultRSAParametersBoxed = resultRSAParameters;
        foreach (var i in
            typeof(RSAParameters).GetFields().Where(f => f.FieldType.Equals(typeof(byte[]))).OrderByDescending(f => f.Name))
        {
          byte[] byteCount = new byte[4];
          resourceStream.Read(byteCount, 0, 4);
          int length = BitConverter.ToInt32(byteCount, 0);
          if (length < 0)
          {
            throw new FormatException();
          }
          byte[] temp = new byte[length];
          if (length > 0)
          {
            resourceStream.Read(temp, 0, length);
          }
          i.SetValue(resultRSAParametersBoxed, temp);
        }
        resultRSAParameters = (RSAParameters)resultRSAParametersBoxed;
        return resultRSAParameters;
      }
    }

    private static string RsaDecrypt(string text)
    {
      using (var crypto = new RSACryptoServiceProvider())
      {
        crypto.ImportParameters(LoadExportParameters());

        var passwordData = Convert.FromBase64String(text);
        var decrypted = crypto.Decrypt(passwordData, true);
        return Encoding.Unicode.GetString(decrypted);
      }
    }

    private static PasswordDeriveBytes GetPasswordBytes()
    {
      string password = RsaDecrypt(Password);
      string salt = RsaDecrypt(Salt);

      // set up PasswordDeriveBytes object to get password byte array
      return new PasswordDeriveBytes(password, Encoding.ASCII.GetBytes(salt), @"SHA1", 2);
    }

    private static ICryptoTransform GetEncryptor()
    {
      Aes algorithm = Aes.Create();
      algorithm.Mode = CipherMode.CBC;
      return algorithm.CreateEncryptor(GetPasswordBytes().GetBytes(KeySize / (InitVector.Length / 2)), InitVector);
    }

    private static ICryptoTransform GetDecryptor()
    {
      Aes algorithm = Aes.Create();
      algorithm.Mode = CipherMode.CBC;
      return algorithm.CreateDecryptor(GetPasswordBytes().GetBytes(KeySize / (InitVector.Length / 2)), InitVector);
    }

    public static byte[] Decrypt(byte[] data)
    {
      using (var encryptedStream = new MemoryStream(data))
      using (var cryptoStream = new CryptoStream(encryptedStream, GetDecryptor(), CryptoStreamMode.Read))
      using (var uncompressionStream = new DeflateStream(cryptoStream, CompressionMode.Decompress))
      using (var resultStream = new MemoryStream())
      {
        uncompressionStream.CopyTo(resultStream);
        return resultStream.ToArray();
      }
    }

    public static byte[] Encrypt(byte[] program)
    {
      using (var resultStream = new MemoryStream())
      {
        using (var cryptoStream = new CryptoStream(resultStream, GetEncryptor(), CryptoStreamMode.Write))
        using (var compressionStream = new DeflateStream(cryptoStream, CompressionMode.Compress))
        {
          compressionStream.Write(program, 0, program.Length);
        }
        return resultStream.ToArray();
      }
    }
  }
}
