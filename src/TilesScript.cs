/*
 * Drives one tile of a tile-matching game: it tracks clicks and joystick presses on the tile,
 * highlights it, and pairs it with the tile already held in the shared GameGUI.selectedtile. When
 * GameGUI.globalChapter is above 5 it uses the 3D mode, with material tints and reusable effect
 * objects. Otherwise it uses the 2D mode, with spawned effect prefabs, "sleeping" clicks on
 * blocked tiles, and a reshuffle when no open pair remains. A click runs OnMouseDown, which sets
 * wasClicked and calls Activate, then OnMouseUp, which compares tags, removes a matched pair,
 * updates score and win state, and calls Deactivate. All coordination with other tiles goes
 * through static GameGUI fields, so only one selection exists at a time.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TilesScript : MonoBehaviour
{
	public int row;
	public int column;
	public int depth;
	public int tile;
	public bool wasClicked;
	/// <summary>
	/// Captured in Start only in 3D mode, and restored whenever the tile stops being highlighted or
	/// selected.
	/// </summary>
	public Color originalColor;
	
	/// <summary>
	/// The matching key: two tiles pair when their mytag strings are equal. Category checks look
	/// for words inside it with IndexOf &gt; 0, so a word at the very start of the tag does not
	/// count.
	/// </summary>
	public string mytag = string.Empty;

	/// <summary>
	/// 2D-mode flag, so the selection effect is placed once per selection rather than every frame.
	/// </summary>
	private bool unselected = true;

	/// <summary>
	/// In 3D mode the tag drops the name's last two characters, so "abcd12" and "abcd34" share the
	/// tag "abcd". In 2D mode the full name is the tag, so only equally named tiles match.
	/// </summary>
	public void Start ()
	{
		if (GameGUI.globalChapter > 5) {
			mytag = gameObject.name.Substring (0, gameObject.name.Length - 2);
			this.originalColor = GetComponent<Renderer> ().material.color;
		} else {
			mytag = gameObject.name;
		}
	}
	
	public void Update ()
	{
		// In 3D mode, the material colour itself marks the selection. The cyan check makes the
		// effect move only on the first frame a tile becomes selected.
		if (GameGUI.globalChapter > 5) {
			if (GameGUI.selectedtile == gameObject) {
				if (GetComponent<Renderer> ().material.color != Color.cyan) {
					GetComponent<Renderer> ().material.color = Color.cyan;
					GameGUI.selectedeffect.transform.position = getGameObjectPosition ();
					GameGUI.selectedeffect.transform.rotation = getGameObjectRotation ();
					GameGUI.selectedeffect.SetActive (true);
				}
			} else {
				// Deactivate sets non-character tiles to white, and this step turns white back
				// into the tile's own colour on the next frame.
				if (GetComponent<Renderer> ().material.color == Color.white) {
					GetComponent<Renderer> ().material.color = originalColor;
				}
			}
		} else {
			if (GameGUI.selectedtile == gameObject) {
				// Placed once when the tile becomes selected, then re-armed when another tile
				// takes the selection.
				if (unselected) {
					GameGUI.selectedeffect.transform.position = getGameObjectPosition ();
					GameGUI.selectedeffect.transform.rotation = getGameObjectRotation ();
					GameGUI.selectedeffect.SetActive (true);
					unselected = false;
				}
			} else {
				if (!unselected) {
					unselected = true;
				}
			}
		}

		//game paused
		if (GameGUI.gamePaused) {
			if (gameObject.GetComponent<MeshRenderer> ().enabled) {
				gameObject.GetComponent<MeshRenderer> ().enabled = false;
			}
		} else {
			if (!gameObject.GetComponent<MeshRenderer> ().enabled) {
				gameObject.GetComponent<MeshRenderer> ().enabled = true;
			}
		}

		// Joystick selection: every tile casts the same ray, and only the tile whose collider is
		// hit simulates a full click, so one press selects at most one tile.
		if (!GameGUI.gamePaused && !GameGUI.gameFinished) {
			//start Joystick handling for 3D screen
			if (SceneManager.GetActiveScene ().name == "GameScene3D") {
				if (Input.GetButtonDown ("Submit")) {
					//get position of joystick cursor object
					Vector3 joystickCoordinates = CJoystickCursor3D.Instance.transform.position;
					
					// ScreenPointToRay reads only x and y, so z is cleared.
					joystickCoordinates.z = 0.0f;
					
					//create ray to detect if we are hitting a 2d image
					
					Ray ray = GameObject.Find ("Main Camera").GetComponent<Camera> ().ScreenPointToRay (joystickCoordinates);
					
					RaycastHit hit;
					
					if (Physics.Raycast (ray, out hit)) {
						if (hit.collider.gameObject == this.gameObject) {
							OnMouseDown ();
							OnMouseUp ();
						}
						
					}
				}
			}

			if (SceneManager.GetActiveScene ().name == "GameScene") {
				if (Input.GetButtonDown ("Submit")) {
					//get position of joystick cursor object
					Vector3 joystickCoordinates = GameObject.Find ("GameCamera").GetComponent<Camera> ().WorldToScreenPoint (CJoystickCursor.Instance.transform.position);
					
					joystickCoordinates.z = 0.0f;
					
					//create ray to detect if we are hitting a 2d image
					
					Ray ray = GameObject.Find ("GameCamera").GetComponent<Camera> ().ScreenPointToRay (joystickCoordinates);
					
					RaycastHit hit;
					
					if (Physics.Raycast (ray, out hit)) {
						if (hit.collider.gameObject == this.gameObject) {
							OnMouseDown ();
							OnMouseUp ();
						}
						
					}
				}
			}
		} 

	}
	
	/// <summary>
	/// In 2D mode, a tile that isGameGUI.gameGui.isTileOpen2d rejects only plays the sleeping sound
	/// and effect and bumps sleepingCounter. wasClicked stays false there, so the following
	/// OnMouseUp does nothing but Deactivate.
	/// </summary>
	public void OnMouseDown ()
	{
		if (GameGUI.globalChapter > 5) {
			wasClicked = true;
			Activate ();			
		} else {
			if (!GameGUI.gameGui.isTileOpen2d (this.gameObject)) {
				SoundEffect.Play (Sound.sleeping);
				Vector3 pos = getGameObjectPosition ();
				Instantiate (GameGUI.gameGui.sleepEffect, pos, new Quaternion (0f, 0f, 0f, 1f));
				GameGUI.sleepingCounter += 1;
			} else {
				wasClicked = true;
				Activate ();
			}
		}
	}
	
	/// <summary>
	/// Acts only if OnMouseDown set wasClicked and OnMouseExit did not clear it, so leaving the
	/// tile before release cancels the click. Clicking the tile that is already selected changes
	/// nothing.
	/// </summary>
	public void OnMouseUp ()
	{

		if (wasClicked) {
			wasClicked = false;

			if (GameGUI.selectedtile != gameObject) {	
				GameGUI.gameGui.resetDoubleClickTimer ();

				// The first click of a pair only stores this tile as the selection.
				if (GameGUI.selectedtile == null) {
					GameGUI.selectedtile = gameObject;
				} else {
					// The selected tile's tag is derived the same way as mytag in Start: it drops
					// the last two characters in 3D mode and uses the full name in 2D mode.
					string selectedTag = GameGUI.selectedtile.name.Substring (0, GameGUI.selectedtile.name.Length - 2);

					if (GameGUI.globalChapter < 6) {
						selectedTag = GameGUI.selectedtile.name;
					}

					// Equal tags mean a match. Both selection effects are hidden before the pair
					// is removed.
					if (mytag.Equals (selectedTag)) {	
						GameGUI.selectedeffect.SetActive (false);
						GameGUI.selectedeffect2.SetActive (false);
						if (GameGUI.globalChapter > 5) {
							// In 3D mode, each word group picks its own pair of reusable effects
							// and the matching GameGUI show flag, with the delay timer reset to 0.
							// Both tiles' positions are read while selectedtile still points at
							// the first tile.
							if (mytag.IndexOf ("horse") > 0 || mytag.IndexOf ("cow") > 0 || mytag.IndexOf ("pig") > 0 || mytag.IndexOf ("chicken") > 0 || mytag.IndexOf ("rabbit") > 0 || mytag.IndexOf ("goat") > 0 || mytag.IndexOf ("sheep") > 0 || mytag.IndexOf ("turkey") > 0 || mytag.IndexOf ("bull") > 0 || mytag.IndexOf ("rooster") > 0 || mytag.IndexOf ("babychick") > 0 || mytag.IndexOf ("tractor") > 0 || mytag.IndexOf ("farmer") > 0 || mytag.IndexOf ("windmill") > 0) {
								GameGUI.bamboohideeffect1.transform.position = this.getSelectedObjectPosition ();
								GameGUI.bamboohideeffect1.transform.rotation = this.getSelectedObjectRotation ();
								GameGUI.bamboohideeffect1.SetActive (true);

								GameGUI.bamboohideeffect2.transform.position = this.getGameObjectPosition ();
								GameGUI.bamboohideeffect2.transform.rotation = this.getGameObjectRotation ();
								GameGUI.bamboohideeffect2.SetActive (true);

								GameGUI.showingBambooEffect = true;
								GameGUI.hideBambooDelayTime = 0f;

								// Each word that appears in the tag plays its own sound, so a tag
								// containing two listed words plays two sounds.
								if (mytag.IndexOf ("horse") > 0) {
									SoundEffect.Play (Sound.horse);
								}
								if (mytag.IndexOf ("cow") > 0) {
									SoundEffect.Play (Sound.cow);
								}
								if (mytag.IndexOf ("pig") > 0) {
									SoundEffect.Play (Sound.pig);
								}
								if (mytag.IndexOf ("chicken") > 0) {
									SoundEffect.Play (Sound.chicken);
								}
								if (mytag.IndexOf ("rabbit") > 0) {
									SoundEffect.Play (Sound.rabbit);
								}
								if (mytag.IndexOf ("goat") > 0) {
									SoundEffect.Play (Sound.goat);
								}
								if (mytag.IndexOf ("sheep") > 0) {
									SoundEffect.Play (Sound.sheep);
								}
								if (mytag.IndexOf ("turkey") > 0) {
									SoundEffect.Play (Sound.turkey);
								}
								if (mytag.IndexOf ("bull") > 0) {
									SoundEffect.Play (Sound.bull);
								}
								if (mytag.IndexOf ("babychick") > 0) {
									SoundEffect.Play (Sound.chick);
								}
								if (mytag.IndexOf ("rooster") > 0) {
									SoundEffect.Play (Sound.rooster);
								}
								if (mytag.IndexOf ("tractor") > 0) {
									SoundEffect.Play (Sound.tractor);
								}
								if (mytag.IndexOf ("farmer") > 0) {
									SoundEffect.Play (Sound.farmer);
								}
								if (mytag.IndexOf ("windmill") > 0) {
									SoundEffect.Play (Sound.wind);
								}

								//setting last tile matched
								GameGUI.lastTileMatched = selectedTag;

                                // Achievement tracking runs only when androidversion is none or
                                // amazon.
                                if (GamePlay.androidversion == AndroidVersion.none || GamePlay.androidversion == AndroidVersion.amazon)
                                {
                                    CheckBambooFlushAch(selectedTag);
                                }
							}

							// The word lists differ between the modes: only the 2D lists include
							// onion, radish, celery, grapes and peach.
							if (mytag.IndexOf ("tomato") > 0 || mytag.IndexOf ("greenpepper") > 0 || mytag.IndexOf ("corn") > 0 || mytag.IndexOf ("carrot") > 0 || mytag.IndexOf ("mushroom") > 0 || mytag.IndexOf ("potato") > 0) {
								GameGUI.characterhideeffect1.transform.position = this.getSelectedObjectPosition ();
								GameGUI.characterhideeffect1.transform.rotation = this.getSelectedObjectRotation ();
								GameGUI.characterhideeffect1.SetActive (true);

								GameGUI.characterhideeffect2.transform.position = this.getGameObjectPosition ();
								GameGUI.characterhideeffect2.transform.rotation = this.getGameObjectRotation ();
								GameGUI.characterhideeffect2.SetActive (true);

								GameGUI.showingCharacterEffect = true;
								GameGUI.hideCharacterDelayTime = 0f;

								//setting last tile matched
								GameGUI.lastTileMatched = selectedTag;

								SoundEffect.Play (Sound.character);

							}

							if (mytag.IndexOf ("strawberry") > 0 || mytag.IndexOf ("apple") > 0 || mytag.IndexOf ("orange") > 0 || mytag.IndexOf ("pear") > 0 || mytag.IndexOf ("banana") > 0 || mytag.IndexOf ("lemon") > 0 || mytag.IndexOf ("lime") > 0) {
								GameGUI.circlehideeffect1.transform.position = this.getSelectedObjectPosition ();
								GameGUI.circlehideeffect1.transform.rotation = this.getSelectedObjectRotation ();
								GameGUI.circlehideeffect1.SetActive (true);
								
								GameGUI.circlehideeffect2.transform.position = this.getGameObjectPosition ();
								GameGUI.circlehideeffect2.transform.rotation = this.getGameObjectRotation ();
								GameGUI.circlehideeffect2.SetActive (true);

								GameGUI.showingCircleEffect = true;
								GameGUI.hideCircleDelayTime = 0f;
								
								SoundEffect.Play (Sound.othermatch);

								//setting last tile matched
								GameGUI.lastTileMatched = selectedTag;

                                if (GamePlay.androidversion == AndroidVersion.none || GamePlay.androidversion == AndroidVersion.amazon)
                                {
                                    CheckCircleFlushAch(selectedTag);
                                }
							}

							if (mytag.IndexOf ("dog") > 0 || mytag.IndexOf ("cat") > 0 || mytag.IndexOf ("duck") > 0) {
								GameGUI.dragonhideeffect1.transform.position = this.getSelectedObjectPosition ();
								GameGUI.dragonhideeffect1.transform.rotation = this.getSelectedObjectRotation ();
								GameGUI.dragonhideeffect1.SetActive (true);
								
								GameGUI.dragonhideeffect2.transform.position = this.getGameObjectPosition ();
								GameGUI.dragonhideeffect2.transform.rotation = this.getGameObjectRotation ();
								GameGUI.dragonhideeffect2.SetActive (true);

								GameGUI.showingDragonEffect = true;
								GameGUI.hideDragonDelayTime = 0f;

								// A different dragon tag than the previous match clears all three
								// run counters before this match is counted.
								if (GameGUI.lastTileMatched != selectedTag) {
									GameGUI.greenDragonCounter = 0;
									GameGUI.redDragonCounter = 0;
									GameGUI.blackDragonCounter = 0;
								}

								//setting last tile matched
								GameGUI.lastTileMatched = selectedTag;

                                if (GamePlay.androidversion == AndroidVersion.none || GamePlay.androidversion == AndroidVersion.amazon)
                                {
                                    // lastTileMatched was set to selectedTag just above, so
                                    // checkLastTileMatched always takes its counting branch from
                                    // here.
                                    checkLastTileMatched(selectedTag);
                                }

								if (mytag.IndexOf ("dog") > 0) {
									SoundEffect.Play (Sound.dog);
								}
								if (mytag.IndexOf ("cat") > 0) {
									SoundEffect.Play (Sound.cat);
								}
								if (mytag.IndexOf ("duck") > 0) {
									SoundEffect.Play (Sound.duck);
								}

							}		
						} else {
							// 2D mode spawns new effect prefab instances at both tiles instead of
							// moving shared effect objects.
							Vector3 pos = getSelectedObjectPosition ();
							Vector3 pos2 = getGameObjectPosition ();

							if (mytag.IndexOf ("tomato") > 0 || mytag.IndexOf ("greenpepper") > 0 || mytag.IndexOf ("corn") > 0 || mytag.IndexOf ("carrot") > 0 || mytag.IndexOf ("mushroom") > 0 || mytag.IndexOf ("potato") > 0 || mytag.IndexOf ("onion") > 0 || mytag.IndexOf ("radish") > 0 || mytag.IndexOf ("celery") > 0) {
								Instantiate (GameGUI.gameGui.bambooEffect, pos, new Quaternion (0f, 180f, 0f, 0f));
								Instantiate (GameGUI.gameGui.bambooEffect, pos2, new Quaternion (0f, 180f, 0f, 0f));
								SoundEffect.Play (Sound.character);

								//setting last tile matched
								GameGUI.lastTileMatched = selectedTag;

                                if (GamePlay.androidversion == AndroidVersion.none || GamePlay.androidversion == AndroidVersion.amazon)
                                {
                                    CheckBambooFlushAch(selectedTag);
                                }
							}
							
							if (mytag.IndexOf ("dog") > 0 || mytag.IndexOf ("cat") > 0 || mytag.IndexOf ("duck") > 0) {
								Instantiate (GameGUI.gameGui.dragonEffect, pos, new Quaternion (0f, 180f, 0f, 0f));
								Instantiate (GameGUI.gameGui.dragonEffect, pos2, new Quaternion (0f, 180f, 0f, 0f));

								if (GameGUI.lastTileMatched != selectedTag) {
									GameGUI.greenDragonCounter = 0;
									GameGUI.redDragonCounter = 0;
									GameGUI.blackDragonCounter = 0;
								}

								//setting last tile matched
								GameGUI.lastTileMatched = selectedTag;

                                if (GamePlay.androidversion == AndroidVersion.none || GamePlay.androidversion == AndroidVersion.amazon)
                                {
                                    checkLastTileMatched(selectedTag);
                                }

								if (mytag.IndexOf ("dog") > 0) {
									SoundEffect.Play (Sound.dog);
								}
								if (mytag.IndexOf ("cat") > 0) {
									SoundEffect.Play (Sound.cat);
								}
								if (mytag.IndexOf ("duck") > 0) {
									SoundEffect.Play (Sound.duck);
								}
							}
							
							if (mytag.IndexOf ("horse") > 0 || mytag.IndexOf ("cow") > 0 || mytag.IndexOf ("pig") > 0 || mytag.IndexOf ("chicken") > 0 || mytag.IndexOf ("rabbit") > 0 || mytag.IndexOf ("goat") > 0 || mytag.IndexOf ("sheep") > 0 || mytag.IndexOf ("turkey") > 0 || mytag.IndexOf ("bull") > 0 || mytag.IndexOf ("rooster") > 0 || mytag.IndexOf ("babychick") > 0 || mytag.IndexOf ("tractor") > 0 || mytag.IndexOf ("farmer") > 0 || mytag.IndexOf ("windmill") > 0) {
								Instantiate (GameGUI.gameGui.characterEffect, pos, new Quaternion (0f, 180f, 0f, 0f));
								Instantiate (GameGUI.gameGui.characterEffect, pos2, new Quaternion (0f, 180f, 0f, 0f));
								
								//setting last tile matched
								GameGUI.lastTileMatched = selectedTag;

								if (mytag.IndexOf ("horse") > 0) {
									SoundEffect.Play (Sound.horse);
								}
								if (mytag.IndexOf ("cow") > 0) {
									SoundEffect.Play (Sound.cow);
								}
								if (mytag.IndexOf ("pig") > 0) {
									SoundEffect.Play (Sound.pig);
								}
								if (mytag.IndexOf ("chicken") > 0) {
									SoundEffect.Play (Sound.chicken);
								}
								if (mytag.IndexOf ("rabbit") > 0) {
									SoundEffect.Play (Sound.rabbit);
								}
								if (mytag.IndexOf ("goat") > 0) {
									SoundEffect.Play (Sound.goat);
								}
								if (mytag.IndexOf ("sheep") > 0) {
									SoundEffect.Play (Sound.sheep);
								}
								if (mytag.IndexOf ("turkey") > 0) {
									SoundEffect.Play (Sound.turkey);
								}
								if (mytag.IndexOf ("bull") > 0) {
									SoundEffect.Play (Sound.bull);
								}
								if (mytag.IndexOf ("babychick") > 0) {
									SoundEffect.Play (Sound.chick);
								}
								if (mytag.IndexOf ("rooster") > 0) {
									SoundEffect.Play (Sound.rooster);
								}
								if (mytag.IndexOf ("tractor") > 0) {
									SoundEffect.Play (Sound.tractor);
								}
								if (mytag.IndexOf ("farmer") > 0) {
									SoundEffect.Play (Sound.farmer);
								}
								if (mytag.IndexOf ("windmill") > 0) {
									SoundEffect.Play (Sound.wind);
								}
							}
							
							if (mytag.IndexOf ("strawberry") > 0 || mytag.IndexOf ("apple") > 0 || mytag.IndexOf ("orange") > 0 || mytag.IndexOf ("pear") > 0 || mytag.IndexOf ("banana") > 0 || mytag.IndexOf ("lemon") > 0 || mytag.IndexOf ("grapes") > 0 || mytag.IndexOf ("peach") > 0 || mytag.IndexOf ("lime") > 0) {
								Instantiate (GameGUI.gameGui.circleEffect, pos, new Quaternion (0f, 180f, 0f, 0f));
								Instantiate (GameGUI.gameGui.circleEffect, pos2, new Quaternion (0f, 180f, 0f, 0f));

								//setting last tile matched
								GameGUI.lastTileMatched = selectedTag;

								SoundEffect.Play (Sound.othermatch);

                                if (GamePlay.androidversion == AndroidVersion.none || GamePlay.androidversion == AndroidVersion.amazon)
                                {
                                    CheckCircleFlushAch(selectedTag);
                                }
							}
						}


						// Both tiles are deactivated and the selection is cleared before scoring
						// and win checks, so those checks see the board without the pair.
						GameGUI.selectedtile.SetActive (false);
						gameObject.SetActive (false);
						GameGUI.selectedtile = null;
						GameGUI.gameGui.updateScore ();

						if (GameGUI.globalChapter > 5) {
							GameGUI.gameGui.checkPuzzleTilesWon ();
						} else {

							GameGUI.gameGui.checkPuzzleTilesWon2d ();

							// After a 2D match with no win, the open-tile list is rebuilt. If no
							// two open tiles match, the board is reshuffled with a sound and an
							// effect.
							if (!GameGUI.showWin) {
								GameGUI.gameGui.setupOpenTilesArray2d ();

								if (!GameGUI.gameGui.anyOpenTileHasAnOpenMatch2d ()) {
									//no open tiles can be matched so reshuffle tiles										
									SoundEffect.Play (Sound.refresh);
									Instantiate (GameGUI.gameGui.refreshEffect, new Vector3 (0f, -2f, -5f), new Quaternion (0f, 180f, 0f, 0f));
									GameGUI.gameGui.reshuffleTilePositions2d ();
								}
							}
						}
					} else {
						// Mismatch: the previous selection is un-highlighted and this tile becomes
						// the new selection.
						selectedTag = GameGUI.selectedtile.name.Substring (0, GameGUI.selectedtile.name.Length - 2);

						if (GameGUI.globalChapter < 6) {
							selectedTag = GameGUI.selectedtile.name;
						}

						if (GameGUI.globalChapter > 5) {
							// Character tiles get their stored colour back directly. Others are
							// set to white, which their own Update then turns into their original
							// colour.
							if (selectedTag.IndexOf ("character") > 0) {
								GameGUI.selectedtile.GetComponent<Renderer> ().material.color = GameGUI.selectedtile.GetComponent<TilesScript> ().originalColor;
							} else {
								GameGUI.selectedtile.GetComponent<Renderer> ().material.color = Color.white;
							} 
						}

						GameGUI.selectedtile = gameObject;
						SoundEffect.Play (Sound.badtile);
					}
				}
			}
		}
		
		// Runs after every release, matched or not, to drop the hover highlight and tint.
		this.Deactivate ();
	}
	
	/// <summary>
	/// Re-entering the tile while the button is still held after a press restores the highlight.
	/// </summary>
	public void OnMouseEnter ()
	{
		if (wasClicked) {
			this.Activate ();
		}
	}
	
	/// <summary>
	/// Clearing wasClicked here makes the following OnMouseUp skip pairing.
	/// </summary>
	public void OnMouseExit ()
	{
		wasClicked = false;
		this.Deactivate ();
	}
	
	/// <summary>
	/// Shows the hover effect on this tile unless it is already the selection. In 3D mode it tints
	/// by category word. Later checks override earlier ones if a tag contains several of these
	/// words.
	/// </summary>
	public void Activate ()
	{		
		if (GameGUI.selectedtile != gameObject) {
			GameGUI.selectedeffect2.transform.position = getGameObjectPosition ();
			GameGUI.selectedeffect2.transform.rotation = getGameObjectRotation ();
			GameGUI.selectedeffect2.SetActive (true);
		}

		if (GameGUI.globalChapter > 5) {
			if (mytag.IndexOf ("bamboo") > 0) {
				GetComponent<Renderer> ().material.color = Color.green;
			}
			if (mytag.IndexOf ("circle") > 0) {
				GetComponent<Renderer> ().material.color = Color.yellow;
			}
			if (mytag.IndexOf ("character") > 0) {
				GetComponent<Renderer> ().material.color = Color.blue;
			}
			if (mytag.IndexOf ("dragons") > 0) {
				GetComponent<Renderer> ().material.color = Color.magenta;
			}
		}

	}
	
	/// <summary>
	/// Gives the point where effects are shown for this tile. In 2D mode, the tile's GameCamera
	/// screen position is mapped into EffectCamera world space at depth 4, so effects sit in front
	/// of that camera.
	/// </summary>
	public Vector3 getGameObjectPosition ()
	{
		if (GameGUI.globalChapter > 5) {
			return gameObject.transform.position;
		} else {
			Vector3 vec = GameObject.Find ("GameCamera").GetComponent<Camera> ().WorldToScreenPoint (gameObject.transform.position);
			vec.z = 4f; // Set this to be the distance you want the object to be placed in front of the camera.
			return GameObject.Find ("EffectCamera").GetComponent<Camera> ().ScreenToWorldPoint (vec);
		}
	}
	
	/// <summary>
	/// In 2D mode, effects always face a fixed 180-degree turn about Y.
	/// </summary>
	public Quaternion getGameObjectRotation ()
	{
		if (GameGUI.globalChapter > 5) {
			return gameObject.transform.rotation;
		} else {
			return Quaternion.Euler (0f, 180f, 0f);
		}
	}


	/// <summary>
	/// Same mapping as getGameObjectPosition, but for GameGUI.selectedtile, which must be non-null
	/// when this is called.
	/// </summary>
	public Vector3 getSelectedObjectPosition ()
	{
		if (GameGUI.globalChapter > 5) {
			return GameGUI.selectedtile.transform.position;
		} else {
			Vector3 vec = GameObject.Find ("GameCamera").GetComponent<Camera> ().WorldToScreenPoint (GameGUI.selectedtile.transform.position);
			vec.z = 4f; // Set this to be the distance you want the object to be placed in front of the camera.
			return GameObject.Find ("EffectCamera").GetComponent<Camera> ().ScreenToWorldPoint (vec);
		}
	}
	
	public Quaternion getSelectedObjectRotation ()
	{
		if (GameGUI.globalChapter > 5) {
			return GameGUI.selectedtile.transform.rotation;
		} else {
			return Quaternion.Euler (0f, 180f, 0f);
		}
	}
	
	/// <summary>
	/// Hides the hover effect. In 3D mode, character tiles get their original colour back and all
	/// others go white, and white is then replaced by Update while the tile is not selected.
	/// </summary>
	public void Deactivate ()
	{
		GameGUI.selectedeffect2.SetActive (false);
		if (GameGUI.globalChapter > 5) {
			if (mytag.IndexOf ("character") > 0) {
				GetComponent<Renderer> ().material.color = this.originalColor;
			} else {
				GetComponent<Renderer> ().material.color = Color.white;
			}
		}
	}

	/// <summary>
	/// Counts an in-order run of matches by the tag's last digit. The match counts only when the
	/// digit equals bambooCounter. With the counter at 3, a tag ending in "3" raises it to 4, while
	/// any other digit leaves it unchanged. A last character that is not a digit makes int.Parse
	/// throw FormatException.
	/// </summary>
	private void CheckBambooFlushAch (string tile)
	{

		int i = int.Parse (tile.Substring (tile.Length - 1));
		
		if (i == GameGUI.bambooCounter) {		
			GameGUI.bambooCounter += 1;

			// Matching digit 9 while the run is in order sets the achievement flag.
			if (i == 9) {						
				GameGUI.bambooFlushAchieve = true;

				Debug.Log ("Bamboo Achievement Completed");
			}
		}
		
	}

	/// <summary>
	/// Same in-order digit run as CheckBambooFlushAch, kept in circleCounter and
	/// circleFlushAchieve.
	/// </summary>
	private void  CheckCircleFlushAch (string tile)
	{
		
		int i = int.Parse (tile.Substring (tile.Length - 1));
		
		if (i == GameGUI.circleCounter) {
			
			GameGUI.circleCounter += 1;
			
			if (i == 9) {		
				
				GameGUI.circleFlushAchieve = true;
				
				//for debugging
				Debug.Log ("Circle Achievement Completed");
			}
			
		}
		
	}

	/// <summary>
	/// Counts consecutive matches of the same dragon kind. Each kind accepts one "tile_" name and
	/// one "cube_" name. Counting one kind zeroes the other two.
	/// </summary>
	private void checkLastTileMatched (string currentMatchName)
	{
						
		if (currentMatchName == GameGUI.lastTileMatched) {
			
			if (currentMatchName == "tile_dragons_1" || currentMatchName == "cube_dragons_2") {
				GameGUI.redDragonCounter += 1;
				GameGUI.greenDragonCounter = 0;
				GameGUI.blackDragonCounter = 0;
				
				// The fourth match in a row, with the counter going 1, 2, 3, 4, is reported once.
				// Further matches push the counter past 4 without another report.
				if (GameGUI.redDragonCounter == 4) {
					Debug.Log ("Red Dragon Run");
				}
				
			} else if (currentMatchName == "tile_dragons_2" || currentMatchName == "cube_dragons_3") {
				GameGUI.greenDragonCounter += 1;
				GameGUI.redDragonCounter = 0;
				GameGUI.blackDragonCounter = 0;
				
				if (GameGUI.greenDragonCounter == 4) {
					Debug.Log ("Green Dragon Run");
				}
				
			} else if (currentMatchName == "tile_dragons_3" || currentMatchName == "cube_dragons_1") {
				GameGUI.blackDragonCounter += 1;
				GameGUI.greenDragonCounter = 0;
				GameGUI.redDragonCounter = 0;
				
				if (GameGUI.blackDragonCounter == 4) {
					Debug.Log ("Black Dragon Run");
				}
			}
			
		}
		
	}
	
}
