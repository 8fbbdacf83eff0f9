/*
 * Loads each listed script from Resources when the scene starts, parses it and stores it in
 * CommandCache. It runs only while the cache is empty, so coming back to the scene does not add
 * the same keys again, which would throw.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommandIniter : MonoBehaviour {

    public string[] commandFileNames;

	void Start () {
		if(CommandCache.IsCacheEmpty()){
			foreach(string fileName in commandFileNames){	
        Debug.Log("读取的文件名："+fileName);
				 // The Resources path is CMDFile/<systemLanguage>/<fileName>, so every language
				 // needs its own copy of each script.
				 string path = "CMDFile/" + GlobalData.systemLanguage + "/" + fileName;
        Debug.Log("读取的文件路径："+path);
				TextAsset textAsset =  Resources.Load(path) as TextAsset;
                Debug.Log("读取的文字是："+textAsset.text);
                List<Command> commandList = CommandParser.ParseScript(textAsset.text);
                

                // 打印读取到的命令
              	Debug.Log("读取的数组是："+commandList[0]);

				CommandCache.CacheCommandList(fileName, commandList);
			}

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
