/*
 * Downloads one file with a raw HTTP/1.1 GET over TCP port 80, checks its MD5, records it in
 * PlayerPrefs, then either LZMA-decompresses it or unpacks it as a zip. startDownLoad sends the
 * request, reads the response header and opens the output file. Update then pulls up to 100 KB of
 * body per frame and restarts the request through ReLoadData after 15 idle seconds or 300 empty
 * reads. Once the byte count reaches Content-Length, Update hashes the file and restarts on a
 * mismatch or hands off to decompression. The zip path runs as a coroutine whose finishExtract
 * flag a later Update turns into isSuccess.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Security.Cryptography;

public class DownLoadDataHttp : MonoBehaviour
{
	private string url = string.Empty;
	private string LocalPath = string.Empty;
	private string md5Code = string.Empty; 
	private string host;
 	/// <summary>
 	/// Body size parsed from the Content-Length header, capped at int.MaxValue so it can be
 	/// compared with the int byte counters.
 	/// </summary>
 	private uint contentLength = 0;
 	private int nowDownloadData = 0;
 	private int lastDownloadData = 0;
 	private int read = 0;
 	/// <summary>
 	/// Counts consecutive zero-byte reads; Update restarts the download once it reaches 300.
 	/// </summary>
 	private int noDataCount = 0;
 	private NetworkStream networkStream;
 	private FileStream fileStream;
	/// <summary>
	/// 102400-byte buffer that holds each body read and also bounds the total response-header
	/// length.
	/// </summary>
	private byte[] buffer = new byte[1024 * 100];
	private TcpClient client;
	/// <summary>
	/// False while body bytes are still expected; true after completion, during a restart, or while
	/// waiting, which is when the 15-second retry timer runs.
	/// </summary>
	private bool isdone = false;
	private bool isSuccess = false;
	/// <summary>
	/// Set when zip extraction starts, so Update skips the download logic until the coroutine sets
	/// finishExtract.
	/// </summary>
	private bool isBigData = false;
	private bool finishExtract = false;
	private WWW www;
	private float nowSpeed = 0f; 
	private float timeOutf = 0f;
	/// <summary>
	/// Float so the progress division is not integer division; never reset, so it keeps counting
	/// across extractions.
	/// </summary>
	private float totalCount = 0f;//解壓縮計數

	public float GetProgress()
	{
		// Progress is a 0–1 fraction, for example 512 bytes of 2048 gives 0.25.
		if (contentLength <= 0)
			return 0;
		//下載進度
		return (nowDownloadData / (float) contentLength);
	}
	
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		// Host is the patch server address with its first seven characters removed; it is used for
		// both the Host header and the socket.
		host = C_AssetBundleMgr.GetPatchServerIP().Remove(0, 7);
	}

	void Start ()
	{
		
	}
	
	//開始下載
	public bool startDownLoad(string url, string LocalPath, string MD5Code)
	{
		this.url = url; 
		this.LocalPath = LocalPath;
		md5Code = MD5Code;

		// Spaces in the path are escaped as %20, and "Connection: close" means the body ends when
		// the server closes the socket.
		string query = "GET " + url.Replace(" ", "%20") + " HTTP/1.1\r\n" + "Host: "+ host +"\r\n" +
			"User-Agent: undefined\r\n" +
			"Connection: close\r\n" + 
			"\r\n";

		Debug.Log("query :" + query);

		try
		{
			client = TempDataSystem.GetTcpClient(host, "80");
			client.Connect(host, 80);
		}
		catch (SocketException se) 
		{
			Debug.Log("SocketException :" + se);
			client.Close();
			//文件連接錯誤
			return false;
		}
		catch (Exception e) 
		{
			Debug.Log("Exception :" + e);
		}
		finally 
		{
		}
		
		networkStream = client.GetStream();
		
		Debug.Log("GetStream Success");
		
		//send the query to the host server
		byte[] queryBytes = Encoding.Default.GetBytes(query);
		networkStream.Write(queryBytes, 0, queryBytes.Length);
		
		BinaryReader reader = new BinaryReader(networkStream, Encoding.Default);
		
		//the string result of reading the stream from  the server
		string response = string.Empty;
		string line;
		
		try
		{
			// Reads the header one character at a time up to each CR and appends CRLF itself; the
			// empty line that ends the header stops the loop.
			do
			{
				line = string.Empty;
				char read;
				while ((read = reader.ReadChar()) != '\r')
				{
					line += read;
					// The header is rejected once its length would exceed the buffer size, so a
					// stream with no blank line cannot grow the string without bound.
					if (response.Length + line.Length > buffer.Length)
					{
						Debug.Log("response header too long");
						networkStream.Close();
						client.Close();
						return false;
					}
				}
				
				// Consumes the LF after each CR so it does not start the next line.
				reader.ReadChar();
				
				response += line + "\r\n";
				
			}
			while (line.Length > 0);
		}
		catch (IOException io)
		{
			Debug.Log("IOException :" + io);
			networkStream.Close();
			client.Close();
			return false;
		}

		Debug.Log("response:" + response);
		Debug.Log("url:" + url);	
		
	    // The lookbehind matches only the digits after "Content-Length:" and one whitespace
	    // character, case-insensitively; a missing header yields an empty match and fails
	    // TryParse.
	    var reg = new Regex(@"(?<=Content-Length:\s)\d+",RegexOptions.IgnoreCase); 
		uint parsedLength;
		if (!uint.TryParse(reg.Match(response).Value, out parsedLength) || parsedLength > int.MaxValue)
		{
			Debug.Log("invalid Content-Length");
			networkStream.Close();
			client.Close();
			return false;
		}
		contentLength = parsedLength;

		// DirName keeps everything up to and including the last slash, for example "a/b/c.zip"
		// gives "a/b/".
		int pos = LocalPath.LastIndexOf("/");
		string DirName = LocalPath.Substring(0, pos + 1);

		Debug.Log("DirName:" + DirName);
		//如果找不到檔案路徑,產生一個
		if (!Directory.Exists(DirName))
		{
			Directory.CreateDirectory(DirName);
		}
		
		// FileMode.Create truncates any earlier partial or failed copy.
		fileStream = new FileStream(LocalPath, FileMode.Create);

		isdone = false;
		return true;
	}
	//is download success
	public bool isDone()
	{
		// Reports isSuccess, not isdone, because isdone is also true during restarts.
		return isSuccess;
	}
	//獲得當前下載速度
	public float GetNowSpeed()
	{
		if (nowSpeed <= 0)
			return 0;
		// nowSpeed is in bytes per second, so this returns kilobytes per second.
		return nowSpeed / 1024;
	}
	//獲得檔案的整個大小
	public uint GetContentLength()
	{
		return contentLength;
	}
	//獲得已經下載得大小
	public int GetLastDownloadData()
	{
		return lastDownloadData;
	}
	
	void Update ()
	{
		if (isBigData)
		{
			if(finishExtract)
			{
				isSuccess = true;
				isdone = true;
				if (fileStream == null)
					DestroyObject(gameObject);
			}
			return;
		}
		
		//下載等待中
		if (isdone)
		{
			// While waiting, 15 seconds of accumulated frame time trigger a full restart.
			timeOutf += Time.deltaTime;
			if (timeOutf >= 15)
			{
				Debug.Log("Start ReLoadData");
				ReLoadData();
				timeOutf = 0;
			}
		}
		if (!isdone)
		{
			//下載中
			if (nowDownloadData < contentLength)
			{
				if (networkStream.DataAvailable)
				{
					timeOutf = 0;
					try
					{
						// If Read throws, read keeps its value from the previous frame.
						read = networkStream.Read(buffer, 0, buffer.Length);
					}
					catch (IOException io) 
					{
						Debug.Log("IOException :" + io);
					}
					catch (Exception e) 
					{
						Debug.Log("Exception :" + e);
					}
					//無資料累計
					if (read == 0)
					{
						noDataCount++;
					}
					else
					{
						noDataCount = 0;
					}
					//累加本次下載量
					nowDownloadData += read;
					// The rate is the bytes of this read divided by the frame time; for example
					// 51200 bytes in a 0.5 s frame gives 102400 B/s, or 100 from GetNowSpeed.
					nowSpeed = (nowDownloadData - lastDownloadData) / Time.deltaTime;// Time.deltaTime獲得上貞進來到這的時間差
					fileStream.Write(buffer, 0, read);
					//紀錄剛剛已經下載好的數量
					lastDownloadData = nowDownloadData;
				}
				else
				{
					timeOutf += Time.deltaTime;
					if (timeOutf >= 15)
					{
						Debug.Log("Start ReLoadData");
						ReLoadData();
						timeOutf = 0;
					}
				}
			}
			else
			{
				if (fileStream == null)
				{
					DestroyObject(gameObject);
					return;
				}
				//flush緩衝區 
				fileStream.Flush();
				// The file is closed and reopened for reading so the hash covers every flushed
				// byte.
				fileStream.Close();
				client.Close();
				fileStream = new FileStream(LocalPath, FileMode.Open);
				//計算下載後的檔案MD5
				MD5 md5 = new MD5CryptoServiceProvider();
				byte[] retVal = md5.ComputeHash(fileStream);
				fileStream.Close();
				networkStream.Close();
				Debug.LogWarning("md5Code:" + md5Code);
				StringBuilder sb = new StringBuilder();
				for (int i = 0; i < retVal.Length; i++)
				{
					// Lowercase two-digit hex, so the string comparison with md5Code is
					// case-sensitive.
					sb.Append(retVal[i].ToString("x2"));
				}
				Debug.LogWarning("sb.ToString():" + sb.ToString());
				//計算MD5二次檢查，如果計算出來的MD5不對，則刪除檔案重下載
				if (md5Code != sb.ToString())
				{			
					// On a mismatch the counters are reset and startDownLoad recreates the file
					// and requests it again.
					nowDownloadData = 0;
					isdone = true;
					noDataCount = 0;
					startDownLoad(url, LocalPath, md5Code);

					return;
				}
				string[] allPath = LocalPath.Split('/');
				// The PlayerPrefs key joins the last two path segments, for example "x/y/pack.zip"
				// gives "ypack.zip", the same key PatchData.CheckVersion reads.
				string Name = allPath[allPath.Length - 2] + allPath[allPath.Length - 1];
				PlayerPrefs.SetString(Name, md5Code);
				Debug.Log("DownLoad success");

				bool isZip = false;
				string[] fileFormat = LocalPath.Split('.');
				// A file counts as a zip when any dot-separated segment of the path is exactly
				// "zip".
				for(int i = 0; i<fileFormat.Length; i++)
				{
					if(fileFormat[i].Equals("zip"))
						isZip = true;
				}

				if(isZip)
				{
					// With ResourcePatchDone at 0 the archive is unpacked as a full zip over
					// several frames; otherwise it is treated as a single LZMA stream.
					if(SWDApplication.instance.gsScript.LoadUserPrefInt("ResourcePatchDone")==0)
					{
						isBigData = true;
						StartCoroutine(DecompressFileZip(LocalPath));
						SWDApplication.instance.patchSystem.SetExtractingStr("0");
						return;
					}
					else
					{
						// The last four characters are swapped for ".unity3d", for example
						// "d/pack.zip" gives "d/pack.unity3d".
						string outFile = LocalPath.Substring(0, LocalPath.Length-4)+".unity3d";
						LocalNotificationServices.SetNoBackupFlag(outFile);
						DecompressFileLZMA (LocalPath, outFile);
					}
				}
				else
				{
					LocalNotificationServices.SetNoBackupFlag(LocalPath);
					Debug.Log("Not zip File");
				}
	
				isSuccess = true;
				isdone = true;
			}
			// Checked on every frame while downloading, so 300 zero-length reads force a restart
			// even if data keeps being reported as available.
			if (noDataCount >= 300)
			{
				Debug.Log("ReLoadData2");
				ReLoadData();
			}
		}
	}
	/// <summary>
	/// Closes every stream and calls startDownLoad again from byte zero; no partial resume is
	/// attempted.
	/// </summary>
	private void ReLoadData()
	{
		nowDownloadData = 0;
		networkStream.Close();
		fileStream.Close();
		client.Close();
		isdone = true;
		noDataCount = 0;
		startDownLoad(url, LocalPath, md5Code);
	}
	/// <summary>
	/// Coroutine that waits 30 seconds, loads a bundle from StreamingAssets and plays its main
	/// asset as a one-shot sound.
	/// </summary>
	private IEnumerator Example() {
		print(Time.time);
		yield return new WaitForSeconds(30);
		Debug.LogWarning("file://" + Application.dataPath + "/StreamingAssets/10.assetbundle");
		WWW www = WWW.LoadFromCacheOrDownload("file://" + Application.dataPath + "/StreamingAssets/10.assetbundle", 1);
	    while (!www.isDone)
	         yield return null;
	    
		AudioClip clip = new AudioClip();
		
		clip = (AudioClip)www.assetBundle.mainAsset;
	    GetComponent<AudioSource>().PlayOneShot(clip, SWDApplication.instance.gsScript.AccountGetFloat(ENUM_GlobalPrefsFloat.SystemSoundSEVolume));
	    Debug.LogWarning("play sound success");
		print(Time.time);
	}

	//==================================================================以下為解壓縮用

	private static void DecompressFileLZMA(string inFile, string outFile)
	{
		SevenZip.Compression.LZMA.Decoder coder = new SevenZip.Compression.LZMA.Decoder();
		FileStream input = new FileStream(inFile,FileMode.Open);  //讀出 需要 解壓的 資訊
		FileStream output = new FileStream(outFile,FileMode.Create);     //資料 解壓到target 路徑
		
		// Read the decoder properties
		byte[] properties = new byte[5];
		// The input begins with a 5-byte decoder properties block, followed by an 8-byte
		// uncompressed length read with BitConverter's byte order.
		input.Read(properties, 0, 5);

		
		// Read in the decompress file size.
		byte[] fileLengthBytes = new byte[8];
		input.Read(fileLengthBytes, 0, 8);

		long fileLength = BitConverter.ToInt64(fileLengthBytes, 0);
		coder.SetDecoderProperties(properties);
		// The uncompressed length taken from the header tells the decoder how many bytes to write
		// to the output.
		coder.Code(input, output, input.Length, fileLength, null);
		output.Flush();
		output.Close();
		input.Flush();
		input.Close();

		Debug.Log("解壓縮LZMA:" + outFile);

		// The compressed input is deleted after decoding, so only the .unity3d file remains.
		if (File.Exists (inFile)) {
			try{
				File.Delete (inFile);
				Debug.Log("刪除LZMA:" + inFile);
			}
			catch(IOException e){
				Debug.LogError(e.Message);
			}
		} else {
			Debug.Log ("檔案不存在:" + inFile);
		}
	}
	
	private IEnumerator DecompressFileZip(string zipFileName)
	{
		string[] fileNamePath = zipFileName.Split('/');
		string name = fileNamePath[fileNamePath.Length - 1].Replace(".zip", string.Empty);
		string targetFolderName = "/" + fileNamePath[fileNamePath.Length - 1].Replace(".zip", string.Empty);
		// The target folder drops the last two path segments and appends the zip's base name, for
		// example "root/dir/pack.zip" (17 chars) minus 4 and 9 gives "root", plus "/pack".
		string targetFolderName2 = zipFileName.Substring(0, zipFileName.Length - (fileNamePath[fileNamePath.Length - 2].Length+1) - (fileNamePath[fileNamePath.Length - 1].Length+1)) + targetFolderName;
		ICSharpCode.SharpZipLib.Zip.ZipInputStream compressedFile = new
			ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(zipFileName));
		DirectoryInfo directory = new DirectoryInfo(targetFolderName2);
		if (!directory.Exists) directory.Create();
		LocalNotificationServices.SetNoBackupFlag(targetFolderName2);
		int num = 0;
		ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry;
		// The first pass only counts file entries, to give the progress denominator; the stream is
		// then reopened for the second pass.
		while ((theEntry = compressedFile.GetNextEntry()) != null)
		{
			if (theEntry.IsFile)
				num = num + 1;
		}
		compressedFile.Close();
		compressedFile.Dispose();
		compressedFile = new
			ICSharpCode.SharpZipLib.Zip.ZipInputStream(File.OpenRead(zipFileName));
		int totalNum = 0;
		while ((theEntry = compressedFile.GetNextEntry()) != null)
		{
			if (theEntry.IsFile)
			{
				int size = 2048;
				byte[] data = new byte[2048];
				// Entries are flattened to their base names, so files with the same name in
				// different zip folders overwrite each other.
				string fileName = Path.Combine(targetFolderName2, GetBasename(theEntry.Name));
				FileStream streamWriter = new FileStream(fileName, FileMode.Create);
				while (true)
				{
					size = compressedFile.Read(data, 0, data.Length);
					if (size > 0)
					{
						streamWriter.Write(data, 0, size);
					}
					else
					{
						break;
					}
				}

				totalCount++;
				
				//取得MD5與檔名
				string MD5_name = GetBasename(theEntry.Name).Replace(".unity3d", string.Empty);
				string MD5_code = C_AssetBundleMgr.GetMD5Code(name, MD5_name);
				
				//建立名稱與MD5的Key
				string Pref_Key = name + MD5_name + ".zip";
				
				//PlayerPrefs儲存新的MD5 Value
				PlayerPrefs.SetString(Pref_Key, MD5_code);

				// For example, with 12 files in total the third file gives 3 / 12 * 100 = 25.
				int progress = (int)(totalCount / num * 100);

				SWDApplication.instance.patchSystem.SetExtractingStr(progress.ToString());
				
				streamWriter.Close();
				streamWriter.Dispose();
				totalNum += 1;
				// Yields after every third file so extraction is spread over several frames.
				if(totalNum == 3)
				{
					totalNum = 0;
					yield return null;
				}
			}
		}
		// Set before the zip is closed and deleted; the next Update reads it to mark the download
		// successful.
		finishExtract = true;
		if (compressedFile != null)
		{
			compressedFile.Close();
			compressedFile.Dispose();
		}
		File.Delete(zipFileName);
	}
	
	/// <summary>
	/// Returns the text after the last '/', or the whole string if it has none.
	/// </summary>
	private string GetBasename(string fullName)
	{
		string[] names = fullName.Split('/');
		string bName = names[names.Length - 1];
		return bName;
	}
}
