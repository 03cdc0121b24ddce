using UnityEngine;

public class XLoader
{
	/// <summary>
	/// Shared loader; dataloader must be assigned before hasFile or load is called, and mono is
	/// used by sprite loading to start coroutines.
	/// </summary>
	public static readonly XLoader instance = new XLoader();

	public MonoBehaviour mono;

	public XIDataLoad dataloader;

	public XLoader()
	{

	}

	/// <summary>
	/// whether has file named file.
	/// </summary>
	/// <returns><c>true</c>, if file was held, <c>false</c> otherwise.</returns>
	/// <param name="file">File.</param>
	public bool hasFile(string file)
	{
		return dataloader.hasFile (file);
	}

	/// <summary>
	/// Load the specified file.
	/// </summary>
	/// <param name="file">File.</param>
	public byte[] load(string file)
	{
		return dataloader.load (file);
	}
}
