/*
 * Spawns one animal every two seconds, starting at once. A coin flip picks the left or right side,
 * then one of four spawn points and one of two prefabs for that side. Each copy is parented to its
 * spawn point, and MushroomDefenseMove reads that point's sibling index and its siblings.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;

public class MushroomDefenseAnimals : MonoBehaviour
{
    #region Variable

    [SerializeField]
    private Transform[] LeftAnimal;
    [SerializeField]
    private Transform[] RightAnimal;

    [SerializeField]
    private Transform[] leftPosition;
    [SerializeField]
    private Transform[] rightPosition;

    #endregion

    // Use this for initialization
    private void Start()
    {
        InvokeRepeating("MushroomDefenseAnimalsCreat", 0,2f);
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// 生成动物
    /// </summary>
    private void MushroomDefenseAnimalsCreat()
    {
        // The integer Range excludes the maximum, so getNum is 0 or 1 and exactly one branch runs.
        // Each side needs 4 positions and 2 animals.
        int getNum = Random.Range(0, 2);

        if (getNum == 0)
        {
            int getAnimalPosition = Random.Range(0, 4);
            int getAnimal = Random.Range(0, 2);
            Instantiate(LeftAnimal[getAnimal], leftPosition[getAnimalPosition].position, LeftAnimal[getAnimal].rotation, leftPosition[getAnimalPosition]);
            return;
        }
        if (getNum == 1)
        {
            int getAnimalPosition = Random.Range(0, 4);
            int getAnimal = Random.Range(0, 2);
            Instantiate(RightAnimal[getAnimal], rightPosition[getAnimalPosition].position, RightAnimal[getAnimal].rotation, rightPosition[getAnimalPosition]);
        }

    }
}
