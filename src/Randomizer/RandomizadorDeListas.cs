/*
 * Shuffles an array in place by walking from the end and swapping each slot with a random
 * earlier-or-same slot; empty and one-item arrays stay unchanged.
 */
namespace Randomizer
{
    /// <summary>Embaralha listas.</summary>
    public static class RandomizadorDeListas
    {
        /// <summary>Embaralha o array no lugar (Fisher-Yates).</summary>
        public static void Randomize<T>(T[] itens)
        {
            for (int i = itens.Length - 1; i > 0; i--)
            {
                // Range's int max is exclusive, so i + 1 lets j equal i; e.g. i = 3 picks 0 to 3.
                int j = UnityEngine.Random.Range(0, i + 1);
                T temp = itens[i];
                itens[i] = itens[j];
                itens[j] = temp;
            }
        }
    }
}
