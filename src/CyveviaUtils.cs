/*
 * Static helpers that load sounds and textures from disk paths through a path-keyed cache in
 * DicCacheMods. They also convert byte units, smooth values with low-pass filters, escape
 * non-ASCII characters and produce MD5 hex digests. The file sizes of newly read textures
 * accumulate in qtdeMBTexturasExternas for logging. Both loaders log failures and return null
 * instead of throwing.
 */
using System.Security.Cryptography;
using System.Linq;
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

public class CyveviaUtils : MonoBehaviour
{
    /// <summary>
    /// Sum in MB of the file sizes of textures read from disk; cache hits add nothing and nothing
    /// subtracts.
    /// </summary>
    public static float qtdeMBTexturasExternas;

    //bytes to megabyte (MB): bytes / 1024^2
    public static float ConvertBytesToMegabytes(float bytes)
    {
        // 2,097,152 bytes gives 2 MB.
        return bytes / 1024f / 1024f;
    }

    //kilobytes to megabytes (MB): kilobytes / 1024
    public static float ConvertKilobytesToMegabytes(float kilobytes)
    {
        return kilobytes / 1024f;
    }

    public static AudioClip CarregaSom(string pathSom)
    {
        AudioClip retClip = null;

        try
        {
            if (File.Exists(pathSom))
            {
                Debug.Log("Vai carregar som: " + pathSom);

                // The cache key is the exact path string, so two spellings of the same file are
                // loaded and cached separately.
                if (DicCacheMods.dicSom.ContainsKey(pathSom))
                {
                    retClip = DicCacheMods.dicSom[pathSom];
                    Debug.Log("Som reutilizado: " + pathSom);
                }
                else
                {
                    // A newly loaded clip is cached, so later calls with the same path return the
                    // same instance.
                    retClip = RuntimeAudioClipLoader.Manager.Load(pathSom, false, false, false);
                    DicCacheMods.dicSom.Add(pathSom, retClip);
                    Debug.Log("Som carregado: " + pathSom);
                }
            }
            else
            {
                Debug.LogError("Som inexistente: " + pathSom);
            }
        }
        catch
        {
            Debug.LogError("Falhou carregamento do som: " + pathSom);
            // Any exception, including from the loader or the cache insert, results in null.
            retClip = null;
        }

        return retClip;
    }

    public static Texture2D CarregaTextura(string pathTextura)
    {
        Texture2D retTextura = null;

        try
        {
            if (File.Exists(pathTextura))
            {
                Debug.Log("Vai carregar textura: " + pathTextura);
                Debug.Log("Memória de textura antes: " + qtdeMBTexturasExternas + " MB");

                if (DicCacheMods.dicTex.ContainsKey(pathTextura))
                {
                    retTextura = DicCacheMods.dicTex[pathTextura];
                    Debug.Log("Imagem reutilizada: " + pathTextura);
                }
                else
                {
                    var fileData = File.ReadAllBytes(pathTextura);

                    // A 524,288-byte file adds 0.5 MB.
                    qtdeMBTexturasExternas += ConvertBytesToMegabytes(fileData.Length);

                    // The 1×1 texture is a placeholder; LoadImage replaces its size and pixels
                    // from the encoded file data.
                    retTextura = new Texture2D(1, 1, TextureFormat.RGB24, false);
                    retTextura.LoadImage(fileData); //..this will auto-resize the texture dimensions.

                    DicCacheMods.dicTex.Add(pathTextura, retTextura);

                    Debug.Log("Imagem carregada: " + pathTextura);
                }

                Debug.Log("Memória de textura agora: " + qtdeMBTexturasExternas + " MB");
            }
            else
            {
                Debug.LogError("Imagem inexistente: " + pathTextura);
            }
        }
        catch
        {
            Debug.LogError("Falhou carregamento da textura: " + pathTextura);
            retTextura = null;
        }

        return retTextura;
    }

    public static float LowPassFloat(float input, float output, float sensibilidade)
    {
        // Moves output toward input by a sensibilidade × deltaTime fraction of the gap: output 0,
        // input 10, sensibilidade 5 and deltaTime 0.02 give 1. The step overshoots once that
        // fraction exceeds 1.
        return output + sensibilidade * (input - output) * Time.deltaTime;
    }

    // The w of a unit quaternion whose z is 0, from its x and y (the seat view's saved components).
    public static float QuaternionW(float x, float y)
    {
        // Max clamps a slightly negative radicand to 0; x 0.6 and y 0 give w 0.8.
        return Mathf.Sqrt(Mathf.Max(0f, 1f - x * x - y * y));
    }

    public static Vector3 lowPassFilter(Vector3 targetValue, ref Vector3 intermediateValueBuf, float factor, bool init)
    {
        if (init)
        {
            // Seeding the buffer makes the first output equal the target.
            intermediateValueBuf = targetValue;
        }

        Vector3 ret;
        // Blends target with the previous output: factor 0.25, buffer 0 and target 8 give 2, and
        // the buffer becomes 2 for the next call.
        ret.x = targetValue.x * factor + intermediateValueBuf.x * (1 - factor);
        ret.y = targetValue.y * factor + intermediateValueBuf.y * (1 - factor);
        ret.z = targetValue.z * factor + intermediateValueBuf.z * (1 - factor);
        intermediateValueBuf = ret;
        return ret;
    }

    public static String StringFold(String input, Func<char, String> proc)
    {
        // Applies proc to each character in order and concatenates the resulting strings.
        return string.Concat(input.Select(proc).ToArray());
    }
    
    public static String FoldProc(char input) {
        if (input < 128) return input.ToString();
        else return string.Format("\\u{0:x4}", (int)input);
    }

    public static String EscapeToAscii(String input)
    {
        return StringFold(input, FoldProc);
    }

    public static string CalculateMD5FromFile(string filename)
    {
        using (var md5 = MD5.Create())
        {
            using (var stream = File.OpenRead(filename))
            {
                var hash = md5.ComputeHash(stream);
                // Produces 32 lowercase hex characters with the dashes removed.
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }
    }

    public static string CalculateMD5FromStream(Stream stream)
    {
        using (var md5 = MD5.Create())
        {
            // Hashes from the stream's current position to its end and leaves the stream open.
            var hash = md5.ComputeHash(stream);
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        }
    }

}
