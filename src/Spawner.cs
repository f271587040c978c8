/*
 * Creates the race cars at their grid slots and dresses them from asset bundles. Awake counts the
 * cars to spawn and finds the eight forward and eight reverse spawn points under this object.
 * SpawnCars then creates each car in turn, waiting for its mesh and then its metadata to load
 * before moving on, and in some race modes adds a ghost car with its own skin.
 * AtlasGameObjectTextures runs after spawning: it packs every car's skin into one texture, gives
 * all cars a shared material and rewrites body and wheel UVs to point at each car's region.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Car Spawner
/// Sort the spawn position in order of P1 - P8
/// </summary>
public class Spawner: MonoBehaviour {
	private Transform[] spawnPoints;
	private Transform[] reverseSpawnPoints;
	
	private GameObject carPrefab;
	
	private int totalCars;
	/// <summary>
	/// Shared index into the texture array during atlasing; it is reset to 0 afterwards.
	/// </summary>
	private int thisTexture = 0;	// Iterator for texture atlasing
	
	// Texture Atlasing variables
	private Material atlasMaterial;
	private Texture2D textureAtlas;
	
	void Awake () 
	{
		totalCars = RaceManager.instance.raceData.numOfPlayer;
		
		// The ghost takes one of the player slots, so it is left out of the count of normal cars.
		if(RaceManager.instance.raceData.ghostCarNo > 0)
			totalCars--;
			
		// carPrefab stays null unless GameSettings provides a mockup prefab.
		if(GameSettings.instance.carMockupPrefab != null) {
			carPrefab = GameSettings.instance.carMockupPrefab;
		}
		
		spawnPoints = new Transform[8];
		reverseSpawnPoints = new Transform[8];
		
		// Children RaceSpawn1 to RaceSpawn8 fill indices 0 to 7, so a zero-based start position
		// indexes them directly.
		for (int i = 0; i < 8; i++) 
		{
			spawnPoints[i] = transform.Find("RaceSpawn" + (i + 1));
			reverseSpawnPoints[i] = transform.Find("RaceSpawn_Reverse" + (i + 1));
		}
	}

	public IEnumerator SpawnCars() 
	{
		// Set true before each load and cleared by the final callback; the polling loops wait on
		// it, so cars and their assets load strictly one after another.
		bool isBundleLoading = false;
		for (int i = 0; i < totalCars; i++) {
			int startPosition = RaceManager.instance.raceData.startPosition[i];
			Transform trInitSpawn;
			
			// Reverse tracks use the reverse spawn set; when wrongWay is 1, car 0 starts from the
			// opposite set to every other car, mirroring the waypoint choice in CarControllerAI.
			if(RaceManager.instance.raceData.isReverseTrack) {
				if(RaceManager.instance.raceData.wrongWay == 1) {
					if(i == 0) {
						trInitSpawn = reverseSpawnPoints[startPosition];
					} else {
						trInitSpawn = spawnPoints[startPosition];
					}
				} else {
					trInitSpawn = reverseSpawnPoints[startPosition];
				}
			} else {
				if(RaceManager.instance.raceData.wrongWay == 1) {
					if(i == 0) {
						trInitSpawn = spawnPoints[startPosition];
					} else {
						trInitSpawn = reverseSpawnPoints[startPosition];
					}
				} else {
					trInitSpawn = spawnPoints[startPosition];
				}
			}

			GameObject carGO = (GameObject)Instantiate(carPrefab, trInitSpawn.position, trInitSpawn.rotation);
			CarBaseLogic carBaseLogic = carGO.GetComponent<CarBaseLogic>();

			// The loop index i serves as both car id and initial race position.
			carBaseLogic.racePosition = i;
			carBaseLogic.SetCarId(i);
			carBaseLogic.SetInitRespawnPoint(trInitSpawn);

			carBaseLogic.OnGenerated();
			RaceManager.instance.raceData.raceCarData[i].carGO = carGO;
			carGO.name = ("Car" + i);
			
			
			
			// In a Bluetooth race only car 0 is marked as owned; the others become kinematic with
			// interpolation and are marked as not owned by the sync handler.
			if(GameManager.isPlayBlueToothRace) {
				CarBlueToothSyncHandler cbtsh = carGO.AddMissingComponent<CarBlueToothSyncHandler>();
				cbtsh.InitHandler(RaceManager.instance.raceData.raceCarData[i].nvid);
				if(i != 0) {
					carGO.rigidbody.isKinematic = true;
					carGO.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
					cbtsh.isMine = false;
				} else {
					cbtsh.isMine = true;
				}
			}

			string carName = RaceManager.instance.raceData.raceCarData[i].carNo.ToString();
			CarGenerator carGenerator = carGO.GetComponent<CarGenerator>();
			
			isBundleLoading = true;
			// The flag is cleared only when InitialiseCarMeshes reports completion, not when the
			// bundle load itself finishes.
			StartCoroutine(AssetBundleManager.instance.LoadCarMeshData(carName, delegate(Transform meshTransfrom) {
				carGenerator.InitialiseCarMeshes(meshTransfrom, delegate() {
					isBundleLoading = false;
				});
			}));
			while(isBundleLoading) {
				yield return new WaitForSeconds(0.01f);
			}
			
			
			
			isBundleLoading = true;
			StartCoroutine(AssetBundleManager.instance.LoadCarMetaData(carName, delegate(CarPrefabData metaData) {
				carGenerator.InitialiseCarMataData(metaData, delegate() {
					isBundleLoading = false;
				});
			}));
			while(isBundleLoading) {
				yield return new WaitForSeconds(0.01f);
			}
		}
		
		// A ghost is added only in league, challenge, clan and practice races, and only when it
		// has a start position and a valid car card.
		if(GameManager.isPlayLeague || GameManager.isPlayChallenge || RaceManager.instance.raceData.raceMode == RaceMode.ClanAttack || RaceManager.instance.raceData.raceMode == RaceMode.ClanDefence 
			|| RaceManager.instance.raceData.raceMode == RaceMode.ClanRecord || RaceManager.instance.raceData.raceMode == RaceMode.Practice) {
			if(RaceManager.instance.raceData.ghostPosition > 0 && GarageDataManager.instance.IsValidCarCard((short)RaceManager.instance.raceData.ghostCarNo)){
				// Ghost textures are applied only after the ghost car object exists, since
				// AtlasGhostCarTextures reads it from raceData.
				yield return StartCoroutine(SpawnGhostCars());
				yield return StartCoroutine(AtlasGhostCarTextures());
			}
		}
	}
	
	public IEnumerator SpawnGhostCars()
	{
		bool isBundleLoading = false;
		// Unlike the normal cars' start positions, the ghost position is one-based, so 1 maps to
		// RaceSpawn1.
		int startPosition = RaceManager.instance.raceData.ghostPosition;
		Transform trInitSpawn;
			
		if(RaceManager.instance.raceData.isReverseTrack) {
			trInitSpawn = reverseSpawnPoints[startPosition - 1];
		} else {
			trInitSpawn = spawnPoints[startPosition - 1];
		}
		GameObject carGO = (GameObject)Instantiate(carPrefab, trInitSpawn.position, trInitSpawn.rotation);
		
		CarBaseLogic carBaseLogic = carGO.GetComponent<CarBaseLogic>();
		//ghost 是不需要驾驶操控的。
		carBaseLogic.enabled = false;
		carGO.GetComponent<CarBodyRoll>().enabled = false;
		carBaseLogic.racePosition = startPosition;
		// Its id follows the real cars: with four real cars the ghost gets id 4.
		carBaseLogic.SetCarId(totalCars);
		carBaseLogic.isGhostPlayer = true;
		// The ghost is kept out of driving: kinematic, on layer 13 and tagged GhostCar.
		carGO.layer = 13;
		carGO.rigidbody.isKinematic = true;
		carGO.tag = "GhostCar";
		RaceManager.instance.raceData.ghostCarGo = carGO;
		carGO.name = ("GhostCar");
		
		string carName = RaceManager.instance.raceData.ghostCarNo.ToString();
		CarGenerator carGenerator = carGO.GetComponent<CarGenerator>();
		isBundleLoading = true;
		StartCoroutine(AssetBundleManager.instance.LoadCarMeshData(carName, delegate(Transform meshTransfrom) {
			carGenerator.InitialiseCarMeshes(meshTransfrom, delegate() {
				isBundleLoading = false;
			});
		}));
		while(isBundleLoading) {
			yield return new WaitForSeconds(0.01f);
		}		
		
		isBundleLoading = true;
		StartCoroutine(AssetBundleManager.instance.LoadCarMetaData(carName, delegate(CarPrefabData metaData) {
			carGenerator.InitialiseCarMataData(metaData, delegate() {
				isBundleLoading = false;
			});
		}));
		while(isBundleLoading) {
			yield return new WaitForSeconds(0.01f);
		}
		
	} 
	
	// Should be called after carSpawn routine has finished
	public IEnumerator AtlasGameObjectTextures() {
		
		// One slot per real car; thisTexture fills them in spawn order, so slot i holds car i's
		// skin.
		Texture2D[] texturesToPack = new Texture2D[totalCars];
		
		for (int thisCar = 0; thisCar < totalCars; thisCar++) {
			// Each load completes before the next begins, and its callback stores the texture at
			// the current index.
			yield return StartCoroutine(AssetBundleManager.instance.LoadTexture(RaceManager.instance.raceData.raceCarData[thisCar].carNo.ToString(), "Skin", delegate(Texture2D texture) {
				texturesToPack[thisTexture] = texture;
			}));
			thisTexture++;
		}
		
		textureAtlas = new Texture2D(1024, 1024);
		// PackTextures returns one normalised rectangle per input texture, in input order.
		Rect[] atlasUVs = textureAtlas.PackTextures(texturesToPack, 0, 1024, true); // This is hardcoded as all our carSkins are png and 1024x1024.
		
		atlasMaterial = new Material(GameSettings.instance.carShader);
		atlasMaterial.mainTexture = textureAtlas;
		
		// Color32 components are 0..255 and convert to the 0..1 range of Color.
		atlasMaterial.SetColor("_Color", new Color32(128, 128, 128, 255));
		atlasMaterial.SetColor("_SpecColor", new Color32(128, 128, 128, 255));
		atlasMaterial.SetColor("_ReflectColor", new Color32(0, 0, 0, 128));
		
		// Ambient and shininess are copied from the scene's CarShader object.
		float ambient = GameObject.Find("CarShader").GetComponent<CarShader>()._CustomAmbientLight;
		float shiness = GameObject.Find("CarShader").GetComponent<CarShader>()._Shininess;
		atlasMaterial.SetFloat("_CustomAmbientLight", ambient);
		atlasMaterial.SetFloat("_Shininess", shiness);
		atlasMaterial.SetFloat("_RimColor", 0.237f);
		atlasMaterial.SetFloat("_RimPower", 6.3f);
		atlasMaterial.SetFloat("_EmissionLM", 0.0f);
		
		// Attempt to free up some memory here
		thisTexture = 0;
		// Dropping the references lets UnloadUnusedAssets free the source skins at the end.
		while(thisTexture < texturesToPack.Length) {
			texturesToPack[thisTexture] = null;
			thisTexture++;
		}
		texturesToPack = null;
		
		for (int thisCar = 0; thisCar < totalCars; thisCar++) {
			GameObject carGO = RaceManager.instance.raceData.raceCarData[thisCar].carGO;
			GameObject thisCarBody = carGO.transform.Find("CarBody").gameObject; // Need to change the mesh
			thisCarBody.renderer.material = atlasMaterial;
			
			// Original uvs
			Vector2[] originalUV = thisCarBody.GetComponent<MeshFilter>().mesh.uv;
			Vector2[] newUV = new Vector2[originalUV.Length];
			
			var thisCarTextureIndex = thisCar;
			float atlasUVsForThisCar_Width = atlasUVs[thisCarTextureIndex].width;
			float atlasUVsForThisCar_Height = atlasUVs[thisCarTextureIndex].height;
			float atlasUVsForThisCar_XOffset = atlasUVs[thisCarTextureIndex].x;
			float atlasUVsForThisCar_YOffset = atlasUVs[thisCarTextureIndex].y;
			
			// Squeezes each UV into the car's atlas rectangle: with x 0.5, y 0, width 0.5 and
			// height 0.5, the corner (1, 1) maps to (1, 0.5).
			for (int i = 0; i < originalUV.Length; i++) {
					newUV[i] = new Vector2(originalUV[i].x * atlasUVsForThisCar_Width + atlasUVsForThisCar_XOffset, originalUV[i].y * atlasUVsForThisCar_Height + atlasUVsForThisCar_YOffset);
			}
			
			thisCarBody.GetComponent<MeshFilter>().sharedMesh.uv = newUV;
			
			// WHEELS
			CarGenerator carGenerator = carGO.GetComponent<CarGenerator>();
			// The wheels use the same atlas rectangle as the body, so their UVs map into this
			// car's skin region too.
			for (int wheelNum = 0; wheelNum < 4; wheelNum++) {
				Transform thisCarWheel = null;
				
				switch (wheelNum) {
					case 0:
						thisCarWheel = carGenerator.steerPivotLeft.Find("WheelFrontLeft");
						break;
					
					case 1:
						thisCarWheel = carGenerator.steerPivotRight.Find("WheelFrontRight");
						break;
					
					case 2:
						thisCarWheel = carGenerator.wheelReerLeft;
						break;
					
					case 3:
						thisCarWheel = carGenerator.wheelReerRight;
						break;
					
				}
				
				thisCarWheel.renderer.material = atlasMaterial;
				Vector2[] originalWheelUV = thisCarWheel.GetComponent<MeshFilter>().mesh.uv;
	            Vector2[] newWheelUV = new Vector2[originalWheelUV.Length];
	
	            for (int i = 0; i < originalWheelUV.Length; i++) {
	                newWheelUV[i] = new Vector2(originalWheelUV[i].x * atlasUVsForThisCar_Width + atlasUVsForThisCar_XOffset, originalWheelUV[i].y * atlasUVsForThisCar_Height + atlasUVsForThisCar_YOffset);
	            }
	            
	            thisCarWheel.GetComponent<MeshFilter>().mesh.uv = newWheelUV;
			}
		}
		
		// Frees the unreferenced source textures and collects garbage once all cars use the atlas.
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	/// <summary>
	/// Gives the ghost its own material from the ghost shader and its unpacked skin, so its UVs are
	/// left unchanged; the colour alpha is 0.
	/// </summary>
	public IEnumerator AtlasGhostCarTextures() {
		// A blank 256 by 256 texture is kept if the load callback never supplies one.
		Texture2D texturesToPack = new Texture2D(256, 256);
		yield return StartCoroutine(AssetBundleManager.instance.LoadTexture(RaceManager.instance.raceData.ghostCarNo.ToString(), "Skin", delegate(Texture2D texture) {
			texturesToPack = texture;
		}));
		Shader shader = GameSettings.instance.ghostCarShader;
		atlasMaterial = new Material(shader);
		atlasMaterial.mainTexture = texturesToPack;
		
		atlasMaterial.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 0.0f));
		float ambient = GameObject.Find("CarShader").GetComponent<CarShader>()._CustomAmbientLight;
		float shiness = GameObject.Find("CarShader").GetComponent<CarShader>()._Shininess;
		atlasMaterial.SetFloat("_CustomAmbientLight", ambient);
		atlasMaterial.SetFloat("_Shininess", shiness);
		atlasMaterial.SetFloat("_RimColor", 0.237f);
		atlasMaterial.SetFloat("_RimPower", 6.3f);
		atlasMaterial.SetFloat("_EmissionLM", 0.0f);
		
		GameObject carGO = RaceManager.instance.raceData.ghostCarGo;
		GameObject thisCarBody = carGO.transform.Find("CarBody").gameObject; // Need to change the mesh
		thisCarBody.renderer.material = atlasMaterial;
		CarGenerator carGenerator = carGO.GetComponent<CarGenerator>();
		for (int wheelNum = 0; wheelNum < 4; wheelNum++) {
			Transform thisCarWheel = null;
			
			switch (wheelNum) {
				case 0:
					thisCarWheel = carGenerator.steerPivotLeft.Find("WheelFrontLeft");
					break;
				case 1:
					thisCarWheel = carGenerator.steerPivotRight.Find("WheelFrontRight");
					break;
				case 2:
					thisCarWheel = carGenerator.wheelReerLeft;
					break;
				case 3:
					thisCarWheel = carGenerator.wheelReerRight;
					break;
			}
			
			thisCarWheel.renderer.material = atlasMaterial;
		}
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
