using UnityEngine;

public class NRandomWeight : MonoBehaviour
{
    /// <summary>
    /// Index i is taken with chance weights[i] over the remaining sum, which works out to
    /// weights[i] over the total. With {1,3}, index 1 comes back three times in four.
    /// </summary>
    public static int GetRandomWeightedIndex(int[] weights)
    {
        // Get the total sum of all the tickets
        int ticketSum = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            ticketSum += weights[i];
        }

        int randomInt = 0; 

        // Detect the item, which corresponds to current random number.
        int max = weights.Length - 1;
        while (randomInt < max)
        {
            if (UnityEngine.Random.Range(0, ticketSum) < weights[randomInt])
            {
                return randomInt; // Return the index of first match.
            }
            ticketSum -= weights[randomInt++];
        }
        // Ran to the end of the list, return the index that was going to be reached on next iteration.
        return randomInt;
    }

}
