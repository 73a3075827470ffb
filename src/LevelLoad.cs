/*
 * Debug level picker drawn with IMGUI. toogleDropdown shows a scrolling list of level names, read
 * from the .txt files in dataPath/Resources/Levels on desktop or from the levelList text resource
 * on phones and tablets. Clicking a name sends loadLevelWithID, with the name minus its last four
 * characters, to this object and closes the list. generateLevelListTextAsset writes that levelList
 * file from the Levels folder, one name per line.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class LevelLoad : MonoBehaviour {
	
	private Vector2 scrollPosition;
	private GUIStyle _itemStyle;
	private GUIStyle _itemStyleSelected; 
	private int _height;
	private int _width;
	private Vector2 _position;
	private int _selectedItem;
	private Texture2D _normalBackground;
	private Texture2D _selectedBackground;
	private bool _dropdownVisible;
	private bool _dropdownTabletVisible;
	
	// Use this for initialization
	void Start () {
				
		// Mobile lists sit further from the corner, at (300, 60) instead of (120, 20).
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			_position = new Vector2(300, 60);			
		} else {
			_position = new Vector2(120, 20);			
		}
		_height = 300;
		_width = 110;
		
		// Textures come first because setItemStyle assigns them as hover backgrounds.
		createTextures();
		setItemStyle();	
		
		_dropdownVisible = false;
		_dropdownTabletVisible = false;		
		_selectedItem = -1;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI() {		
		
		if (_dropdownVisible) {
			
			// The folder is scanned again on every OnGUI pass while the list is open.
			string folderPath = Application.dataPath + "/Resources/Levels";
			DirectoryInfo di = new DirectoryInfo(folderPath);
			FileInfo[] fiArr = di.GetFiles("*.txt");		
			
			GUILayout.BeginArea(new Rect(_position.x, _position.y, _width, _height));
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(_width), GUILayout.Height(_height));
						
			for (int i = 0; i < fiArr.Length; i++) {
				var itemStyle = _itemStyle;
				if (i == _selectedItem) {
					itemStyle = _itemStyleSelected;					
				}			
				if (GUILayout.Button(fiArr[i].Name, itemStyle)) {		
					// levelLoad goes to this object and all its children before the level is
					// requested.
					BroadcastMessage("levelLoad", SendMessageOptions.DontRequireReceiver);
					// Cutting four characters drops the .txt extension, so intro.txt becomes
					// intro.
					SendMessage("loadLevelWithID", fiArr[i].Name.Substring(0, fiArr[i].Name.Length-4));		
					_dropdownVisible = false;
				}
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
		
		// Tablet and Phone
		if (_dropdownTabletVisible) {
		
			// On phones the names come from the levelList resource, one per line, reloaded on
			// every OnGUI pass while open.
			TextAsset levelList = (TextAsset) Resources.Load("levelList");
			StringReader reader = new StringReader(levelList.text);
			string line;
			List<string> lines = new List<string>();
			while ((line = reader.ReadLine()) != null) {
				lines.Add(line);
			}
			
			GUILayout.BeginArea(new Rect(_position.x, _position.y, _width, _height));
			scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(_width), GUILayout.Height(_height));
						
			for (int i = 0; i < lines.Count; i++) {
				var itemStyle = _itemStyle;
				if (i == _selectedItem) {
					itemStyle = _itemStyleSelected;					
				}			
				if (GUILayout.Button(lines[i], itemStyle)) {		
                    // Lines keep their .txt ending, since generateLevelListTextAsset writes full
                    // file names.
                    SendMessage("loadLevelWithID", lines[i].Substring(0, lines[i].Length-4));
					_dropdownTabletVisible = false;
				}
			}
			
			GUILayout.EndScrollView();
			GUILayout.EndArea();
		}
	}
	
	private void setItemStyle() {
		
		_itemStyle = new GUIStyle();
		_itemStyle.normal.textColor = Color.white;	
		_itemStyle.onHover.background = _itemStyle.hover.background = _normalBackground;
		_itemStyle.padding.left = _itemStyle.padding.right = _itemStyle.padding.top = _itemStyle.padding.bottom = 4;
		
		_itemStyleSelected = new GUIStyle();
		_itemStyleSelected.normal.textColor = Color.green;	
		_itemStyleSelected.onHover.background = _itemStyleSelected.hover.background = _selectedBackground;
		_itemStyleSelected.padding.left = _itemStyleSelected.padding.right = _itemStyleSelected.padding.top = _itemStyleSelected.padding.bottom = 4;
		
	}
		
	private void createTextures() {		
		// Two 2×2 solid textures, green for selected and red for normal, used as hover
		// backgrounds.
		int texSize = 2;
		_selectedBackground = new Texture2D(texSize, texSize);
		_normalBackground = new Texture2D(texSize, texSize);
		Color colorSelected = Color.green;
		Color colorNormal = Color.red;
		for (int y = 0; y < texSize; y++) {
			for (int x = 0; x < texSize; x++) {
				_selectedBackground.SetPixel(x, y, colorSelected);
				_normalBackground.SetPixel(x, y, colorNormal);
			}
		}
		_selectedBackground.Apply();
		_normalBackground.Apply();
	}
	
	/// <summary>
	/// Only one of the two lists can be toggled on a given platform.
	/// </summary>
	public void toogleDropdown() {
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			_dropdownTabletVisible = !_dropdownTabletVisible;
		} else {
			_dropdownVisible = !_dropdownVisible;
		}
	}
	
    private void generateLevelListTextAsset() {
        string folderPath = Application.dataPath + "/Resources/Levels";
        DirectoryInfo di = new DirectoryInfo(folderPath);
        FileInfo[] fiArr = di.GetFiles("*.txt");       

        string levelListString = string.Empty;
        for (int i = 0; i < fiArr.Length; i++) {
            // Each name ends with a newline, matching the line reader in OnGUI.
            levelListString = levelListString + fiArr[i].Name + "\n";
        }        
        File.WriteAllText(Application.dataPath + "/Resources/levelList.txt", levelListString);
        Debug.Log("Generated new level-list for mobile editor.");
    }
	

}
