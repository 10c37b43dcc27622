/*
 * Config loader contract: start loading, receive each file's bytes by name, and report whether
 * encoding conversion is needed.
 */
using UnityEngine;

using ICSharpCode.SharpZipLib.Zip;

public interface IConfigLoader
{
	void LoaderConfig();
	void LoaderSuccess(string strFileName, byte[] buf);

	bool IsNeedConvertEncoding();
}
