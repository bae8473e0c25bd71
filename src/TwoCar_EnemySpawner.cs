/*
 * While a game runs, a coroutine spawns enemy cars from the car pool every SpawningDelay seconds
 * and skips ticks while the game is paused. Level-ups shorten the delay. From level 1 on, each
 * tick spawns a pair: one car at post 0 or 1 and one at post 2 or 3, a short random time apart.
 * Game end stops the coroutine. The paired spawns index posts 0 to 3, so SpawnPosts needs at least
 * four entries.
 */
using UnityEngine;
using System.Collections;

public class TwoCar_EnemySpawner : MonoBehaviour 
{
	public float SpawningDelay;
	public bool isCanSpawning = false;
	public bool isCanSpawnTwo = false;
	public Transform[] SpawnPosts;

	Coroutine spawnRoutine;

	void OnEnable () 
	{
		TwoCarEvent.OnGame_StartE += TwoCarEvent_OnGame_StartE;
		TwoCarEvent.OnGame_EndE += TwoCarEvent_OnGame_EndE;
        TwoCarEvent.OnGame_LevelUpE += TwoCarEvent_OnGame_LevelUpE;
	}

    void OnDisable()
    {
        TwoCarEvent.OnGame_StartE -= TwoCarEvent_OnGame_StartE;
        TwoCarEvent.OnGame_EndE -= TwoCarEvent_OnGame_EndE;
        TwoCarEvent.OnGame_LevelUpE -= TwoCarEvent_OnGame_LevelUpE;
    }

    void TwoCarEvent_OnGame_StartE()
    {
        isCanSpawning = true;
        isCanSpawnTwo = false;
        spawnRoutine = StartCoroutine(BroodMother());
    }

    void TwoCarEvent_OnGame_EndE()
    {
        isCanSpawning = false;
        if (spawnRoutine != null)
        {
            StopCoroutine(spawnRoutine);
            spawnRoutine = null;
        }
    }

    void TwoCarEvent_OnGame_LevelUpE(int value)
    {
        // Level 0 comes from the LevelUp(0) raised at game start and gives 1 second. Levels 1 to 3
        // give 0.8, 0.7 and 0.6 seconds. Anything higher gives 0.5.
        switch(value)
		{
			case 0:
				SpawningDelay = 1f;
				break;
            case 1:
                // Only this case turns on paired spawns. Game start turns them off again.
                isCanSpawnTwo = true;
                SpawningDelay = 0.8f;
                break;
            case 2:
				SpawningDelay = 0.7f;
                break;
			case 3:
                SpawningDelay = 0.6f;
				break;
			default:
				SpawningDelay = 0.5f;
				break;
		}
    }

	void SpawnEnemyAtPost(int postIndex)
	{
		GameObject enemyCar = TwoCar_GameController.Instance.Pool_EnemyCar.GetItem(SpawnPosts[postIndex].position);
        TwoCar_EnemyCar _enemy = enemyCar.GetComponent<TwoCar_EnemyCar>();
        _enemy.SetEnemy();
	}


	IEnumerator BroodMother()
	{
		while(isCanSpawning)
		{
            if(!TwoCar_GameController.Instance.isGamePaused)
            {   if (isCanSpawnTwo)
                {
                    // The integer Range gives 1 to 9, so 6 to 9 (4 in 9) puts the left car first.
                    int randomChance = Random.Range(1, 10);
                    float maxRandomDelay = 0.3f;

                    if (randomChance > 5)
                    {
                        SpawnRandomLeft();
                        // The gap before the second car is a random float from 0 to 0.3 seconds.
                        yield return new WaitForSeconds(Random.Range(0,maxRandomDelay));
                        SpawnRandomRight();
                    }
                    else
                    {
                        SpawnRandomRight();                       
                        yield return new WaitForSeconds(Random.Range(0, maxRandomDelay));
                        SpawnRandomLeft();
                    }
                
				}
				else
				{
					int randomIndex = Random.Range(0,SpawnPosts.Length);
					SpawnEnemyAtPost(randomIndex);
				}

            }
            // The wait runs even while paused, so the pause check repeats once per delay.
            yield return new WaitForSeconds(SpawningDelay);
        }
    }

    void SpawnRandomLeft()
    {
        // The value is 0 to 9, so 6 to 9 (4 in 10) picks post 0 and the other 6 in 10 pick post 1.
        // SpawnRandomRight splits posts 2 and 3 the same way.
        int randomIndex = Random.Range(0, 10);

        if (randomIndex > 5)
        {
            SpawnEnemyAtPost(0);
        }
        else
        {
            SpawnEnemyAtPost(1);
        }
    }

    void SpawnRandomRight()
    {
        int randomIndex = Random.Range(0, 10);

        if (randomIndex > 5)
        {
            SpawnEnemyAtPost(2);
        }
        else
        {
            SpawnEnemyAtPost(3);
        }
    }
		

}
