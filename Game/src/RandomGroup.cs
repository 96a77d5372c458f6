/*
 * Weighted random picker that stores each number as many times as its weight. Adding 7 three times
 * and 9 once makes random return 7 three times in four.
 */
using System.Collections.Generic;
using UnityEngine;

public class RandomGroup {
    List<int> numbers;

    public RandomGroup()
    {
        numbers = new List<int>();
    }

    public void AddNumber(int number, int times)
    {
        for (int i = 0; i < times; i++)
        {
            numbers.Add(number);
        }
    }

    public int random
    {
        get
        {
            // The integer Random.Range excludes its upper bound, so the index runs from 0 to
            // Count-1; on an empty group, index 0 throws.
            return numbers[Random.Range(0, numbers.Count)];
        }
    }
}
