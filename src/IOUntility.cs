/*
 * Small file-system helpers: folders are created on demand, a file is written by deleting and
 * recreating it, and existence checks go through FileInfo or File.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// IO工具, 负责IO操作的一些方法
/// </summary>
public static class IOUntility 
{
	/// <summary>
	/// 创建文件夹.
	/// </summary>
	/// <param name="path">Path.</param>
	public static void CreateFolder(string path){
		if (!Directory.Exists (path)) {
			Directory.CreateDirectory (path);
		}
	}
	
	/// <summary>
	/// 创建文件并写内容.
	/// </summary>
	/// <param name="filePath">File path.</param>
	/// <param name="content">Content.</param>
	public static void CreateFile(string filePath, string content){
		// The folder is everything before the last "//", matching how LoadXmlDoc builds its path;
		// a path without "//" gives -1, and Substring throws.
		string folerPath = filePath.Substring (0, filePath.LastIndexOf ("//"));
				
		CreateFolder (folerPath);
		
		FileInfo t = new FileInfo (filePath);
		StreamWriter sw;
		if (!t.Exists) {
			sw = t.CreateText ();
		}
		else {
			t.Delete ();
			sw = t.CreateText ();
		}

		sw.Write (content);

		sw.Close ();
		sw.Dispose ();
	}
	
	/// <summary>
	/// 判断是否已经存在该文件
	/// </summary>
	public static bool isFileExists(string path)
	{
		FileInfo fileInfo = new FileInfo(path);
		return fileInfo.Exists;
	}

	public static void DeleteFile (string fileName)
	{
		if (!File.Exists (fileName)) {
			return;
		} else {
			File.Delete (fileName);
		}
	}
}
