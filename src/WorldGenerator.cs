/*
 * Procedurally builds an endless side-scrolling level ahead of the generator's x position from
 * pooled prefabs, using the Spawn and CreatePool extensions. Start optionally spawns the chosen
 * hero, scales gap and height settings by GameInfo.difficulty and fills the pools. Update then
 * keeps laying platforms of floor segments, each followed by either a gap with a random height
 * change or a wall that steps the ground down. The cursor generated tracks the x reached so far
 * and groundY the current floor height. Each segment advances the cursor and may add coins, hearts
 * and an enemy, and level changes are reported to the FollowerCamera.
 */
using UnityEngine;
 
public class WorldGenerator : MonoBehaviour 
{	
	public bool spawnHero = false;
	
	public GameObject burny;
	public GameObject bunny;
	public GameObject peter;

	public GameObject[] floors;
	public GameObject[] walls;
	public GameObject coin;
	public GameObject heart;
	public GameObject[] enemies;

	public GameObject healthBar;

	public ParticleEmitter bloodDrops;
	public ParticleEmitter bloodSplatter;
	public GameObject explosion;

	public FollowerCamera camera;

	public bool showStats = false;

	//Probabilities
	private float coinProbability = 0.8f;
	private float heartProbability = 0.01f;

	public bool generateWalls = true;

	//Heights
	public float minGroundLevel = -3.5f;
	public float maxGroundLevel = 3.5f;

	private float heightDifference = 2.0f;

	private float minGap = 3.5f;
	private float maxGap = 5.0f;
	private float gapProbability = 0.5f;

	private float initialSafeZone = 3f;

	private GUIStyle style;

	/// <summary>
	/// Segments spawned so far; also used as each segment's sorting order, so later segments draw
	/// on top.
	/// </summary>
	private int spawned;
	/// <summary>
	/// Level x up to which segments, gaps and items have been placed.
	/// </summary>
	private float generated;
	private float groundY;

	private int enemiesOnPlatform = 0;

	/// <summary>
	/// -1 means there is no previous pick, so the first RandomNoRepeat call is unrestricted.
	/// </summary>
	private int lastSegment = -1;
	private int lastEnemy = -1;

	public static WorldGenerator instance;

	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
		if (spawnHero)
		{
			Vector3 spawnPosition = new Vector3(-6.0f, -0.5f, 0);

			GameObject spawnedHero = null;

			if (GameInfo.hero == Hero.Name.BurnyPiglet)
			{
				spawnedHero = burny.Spawn(spawnPosition);
			}
			else if (GameInfo.hero == Hero.Name.BunnyBell)
			{
				spawnedHero = bunny.Spawn(spawnPosition);
			}
			else if (GameInfo.hero == Hero.Name.PeterPadington)
			{
				spawnedHero = peter.Spawn(spawnPosition);
			}
			
			// A local that hides the camera field; only the hero spawn uses it, while later
			// AddLevelChange calls go through the field.
			FollowerCamera camera = GetComponentInParent<FollowerCamera>();

			if (camera)
			{
				camera.target = spawnedHero.transform;
			}
		}

		// With difficulty 5 this gives heightDifference 2.5, minGap 4.25, maxGap 6.0 and
		// gapProbability 0.6.
		heightDifference += GameInfo.difficulty * 0.1f;
		minGap += GameInfo.difficulty * 0.15f;
		maxGap += GameInfo.difficulty * 0.2f;
		gapProbability += GameInfo.difficulty * 0.02f;

		generated = transform.position.x;
		
		if (camera)
		{
			camera.AddLevelChange(generated, 0);
		}
		
		foreach (GameObject floor in floors)
		{
			floor.CreatePool(10);
		}
		
		foreach (GameObject wall in walls)
		{
			wall.CreatePool(10);
		}

		coin.CreatePool(30);
		heart.CreatePool(10);
		
		foreach (GameObject enemy in enemies)
		{
			enemy.CreatePool(10);
		}

		healthBar.CreatePool(10);

		bloodDrops.CreatePool(5);
		bloodSplatter.CreatePool(5);

		if (explosion)
		{
			explosion.CreatePool(5);
		}
	}

	public void SpawnBloodDrops(Vector3 pos, Vector2 offset)
	{
		Vector3 position = pos + new Vector3(offset.x, offset.y, -0.5f);

		bloodDrops.Spawn(position);
	}

	public void SpawnBloodSplatter(Vector3 pos, Vector2 offset)
	{
		Vector3 position = pos + new Vector3(offset.x, offset.y, -0.5f);
		
		bloodSplatter.Spawn(position);
	}

	public void SpawnExplosion(Vector3 pos)
	{
		Vector3 position = pos + new Vector3(0f, 0f, -0.5f);
		
		if (explosion)
		{
			explosion.Spawn(position);
		}
	}

	int RandomNoRepeat(int min, int max, int last)
	{
		// With fewer than two choices a repeat cannot be avoided, and the loop below would never
		// end when the only value equals last, so it returns at once.
		if (max - min < 2)
		{
			return Random.Range(min, max);
		}

		int random = 0;

		do
		{
			random = Random.Range(min, max);

		} while (random == last);

		return random;
	}

	void SpawnSegment(GameObject prefab, Vector3 pos, bool wall, int enemyCreationMode)
	{
		// Each segment advances the cursor by 0.49 less than its collider width, so neighbouring
		// segments overlap slightly.
		float epsilon = 0.49f;

		GameObject segment = prefab.Spawn(pos);
		spawned ++;

		SpriteRenderer spriteRenderer = segment.GetComponent<SpriteRenderer>();
		spriteRenderer.sortingOrder = spawned;

		BoxCollider2D collider = segment.GetComponent<BoxCollider2D>();
		
		float width = collider.size.x;
		float height = 0.5f * collider.size.y + collider.center.y;
		
		// Shifts right by half the width and down by the collider's top offset, so with unit scale
		// the collider's top lies at groundY; e.g. size.y 0.5 and center.y -0.1 give height 0.15.
		segment.transform.Translate(0.5f * width, -height, 0);
		
		if (!wall)
		{
			SpawnItems(width - epsilon);

			if (enemyCreationMode > 0)
			{
				bool alwaysCreate = enemyCreationMode == 2;
				bool spawnedEnemy = SpawnEnemy(width - epsilon, alwaysCreate);
				
				if (spawnedEnemy)
				{
					enemiesOnPlatform ++;
				}
			}
		}

		// For walls the caller has already lowered groundY, so the camera gets the new floor
		// height at the wall's start.
		if (wall && camera)
		{
			camera.AddLevelChange(generated, groundY);
		}

		generated += (width - epsilon);
	}
	
	void Update ()
	{
		// Per minute of play, heightDifference grows by 0.1, maxGap by 0.2, and coinProbability
		// falls by 0.1 until it reaches 0.6.
		heightDifference += Time.deltaTime * 0.1f / 60f;
		maxGap += Time.deltaTime * 0.2f / 60f;
		
		coinProbability -= Time.deltaTime * 0.1f / 60f;

		if (coinProbability < 0.6f)
		{
			coinProbability = 0.6f;
		}
		
		// Keeps generating until the built level reaches 10 units past the generator's x, which
		// can take several platforms in one frame.
		while (transform.position.x + 10.0f > generated)
		{
			// Integer Random.Range excludes the maximum, so a platform has 3 to 5 floor segments.
			int numSegments = Random.Range(3, 6);

			enemiesOnPlatform = 0;

			for (int i = 0; i < numSegments; i ++)
			{
				lastSegment = RandomNoRepeat(0, floors.Length, lastSegment);

				GameObject segment = floors[lastSegment];
				Vector3 pos = new Vector3(generated, groundY, 0);
				
				int enemyCreationMode = 1;

				// Mode 0 spawns no enemy on the first segment, 1 gives a chance, and 2 forces one
				// on the last segment if the platform has none yet.
				if (i == 0)//first
				{
					enemyCreationMode = 0;
				}

				if (i == numSegments - 1 && enemiesOnPlatform == 0)//last and 0 enemies created
				{
					enemyCreationMode = 2;//force creation
				}

				//spawn floor	
				SpawnSegment(segment, pos, false, enemyCreationMode);
			}
			
			//spawn wall segment
			float wallSegmentHeight = 0.76f;
			bool spawnGap = Random.Range(0f, 1f) < gapProbability;

			// A wall lowers the floor by 0.76, so if that would go below minGroundLevel a gap is
			// used instead; e.g. groundY -3.0 would drop to -3.76.
			if (groundY - wallSegmentHeight < minGroundLevel)
			{
				spawnGap = true;
			}

			if (!generateWalls || spawnGap)
			{
				float gap = Random.Range(minGap, maxGap);
				generated += gap;
			
				float heightChange = Random.Range(-heightDifference, heightDifference);
			
				// A change that would leave the range is mirrored; from groundY 3.0, +1.0 would
				// reach 4.0, above 3.5, so it becomes -1.0, giving 2.0.
				if (groundY + heightChange < minGroundLevel)
				{
					heightChange = -heightChange;
				}
			
				if (groundY + heightChange > maxGroundLevel)
				{
					heightChange = -heightChange;
				}
			
				groundY += heightChange;

				if (camera)
				{
					camera.AddLevelChange(generated, groundY);
				}
			}
			else
			{
				//-0.76f to compensate for wall segment prefab height is taller without a reason (76 vs 48 pixels)
				GameObject segment = walls[Random.Range(0, walls.Length)];
				Vector3 pos = new Vector3(generated, groundY, 0);
				groundY -= wallSegmentHeight;

				//spawn wall	
				SpawnSegment(segment, pos, true, 0);
			}
		}
	}
	
	bool SpawnItems(float width)
	{
		float random = Random.Range(0f, 1f);
		
		if (random < coinProbability)
		{
			int itemColumns = Random.Range(1, 4);//x
			int itemRows = Random.Range(1, 4);//y

			float epsilon = 0.1f;

			float randomOffset = 0.24f;

			if (itemColumns > 1)
			{
				// Half the grid's width for 0.48-wide items spaced 0.1 apart; 3 columns give 0.5 *
				// (1.44 + 0.2) = 0.82, while one column keeps 0.24, half an item.
				randomOffset = 0.5f * (itemColumns * 0.48f + (itemColumns - 1) * epsilon);
			}
			
			// Keeps the whole grid within the segment; startX then moves from the grid's centre to
			// the first item's centre.
			float randomX = Random.Range(generated + randomOffset, generated + width - randomOffset);

			float randomY = groundY + randomOffset + Random.Range(1.6f, 4f);

			float startX = randomX - randomOffset + 0.24f;
			float startY = randomY;
			
			float step = 0.48f + epsilon;
			
			for (int i = 0; i < itemColumns; i ++)
			{
				for (int j = 0; j < itemRows; j ++)
				{
					Vector3 position = new Vector3(startX + i * step, startY + j * step, 0);

					float r = Random.Range(0f, 1f);

					// Each cell becomes a heart with heartProbability, otherwise a coin.
					if (r < heartProbability)
					{
						heart.Spawn(position);
					}
					else
					{
						coin.Spawn(position);
					}
				}
			}

			return true;
		}

		return false;
	}
	
	bool SpawnEnemy(float width, bool alwaysCreate)
	{
		// No enemies while the cursor is within the first 3 units, even when alwaysCreate is set.
		if (generated <= initialSafeZone)
		{
			return false;
		}

		float random = Random.Range(0f, 1f);
		
		if (alwaysCreate || random < 0.5)
		{
			float offset = 0.4f;

			float randomX = Random.Range(generated + offset, generated + width - offset);
			float randomY = groundY + offset + 1.0f;
			Vector3 position = new Vector3(randomX, randomY, 0);
			
			lastEnemy = RandomNoRepeat(0, enemies.Length, lastEnemy);
			
			GameObject prefab = enemies[lastEnemy];

			GameObject enemy = prefab.Spawn(position);

			EnemyController controller = enemy.GetComponent<EnemyController>();

			BoxCollider2D collider = enemy.GetComponent<BoxCollider2D>();
			
			float sizeX = 0.5f * collider.size.x;
			float scale = Mathf.Abs(enemy.transform.localScale.x);

			// Bounds sit inward from the segment edges by the enemy's scaled half-width minus its
			// collider x offset; e.g. size.x 0.8, center.x 0.1 and scale 1 give generated + 0.3
			// and generated + width - 0.3.
			controller.leftBound = generated + scale * (sizeX - collider.center.x);
			controller.rightBound = generated + width - scale * (sizeX - collider.center.x);

			// Each enemy gets its own pooled health bar, handed to the controller and left
			// inactive.
			GameObject healthBarObject = healthBar.Spawn(position);
			controller.healthBar = healthBarObject.GetComponent<HealthBar>();
			healthBarObject.SetActive(false);

			return true;
		}

		return false;
	}
	
	void OnGUI ()
	{
		if (showStats == false)
		{
			return;
		}

		// The style is built once, on the first drawn frame, and reused after that.
		if (style == null)
		{
			style = new GUIStyle(GUI.skin.label);
			style.normal.textColor = Color.white;
			style.alignment = TextAnchor.MiddleCenter;
			style.fontSize = 20;
		}
		
		float w = 250;
		
		float width = 120;
		float height = 30;
		
		// The labels sit 250 pixels in from the screen's right edge, one below the other.
		GUI.Label(new Rect(Screen.width - width - w, 10, width, height), string.Format("{0} spawned", spawned), style);
		GUI.Label(new Rect(Screen.width - width - w, 10 + height + 10, width, height), string.Format("{0:0.0} gen", generated), style);
	}
}
