/*
 * Gives each config class one lazily created instance and loads its data on first use once the
 * game environment is ready. The singleton getter creates T, then calls T.LoaderConfig, which in
 * the shown loaders calls LoadConfigData with a file name. LoadConfigData extracts that entry from
 * the password-protected Config.zip, optionally converts its encoding, and passes the bytes to
 * T.LoaderSuccess. IsCreate and IsLoad track the two stages, and because the fields are static in
 * a generic class, each T has its own copies.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ICSharpCode.SharpZipLib.Zip;
using System.Xml.Serialization;

public class SingletonConfig<T> where T : IConfigLoader, new()
{
    static T this_obj;

    static bool IsLoad;
    static bool IsCreate = false;

    static public T singleton
    {
        get
        {
            if (false == IsCreate)
            {
                CreateInstance();
            }

			// Loading waits until CGameApp exists and reports its environment ready; before that,
			// the unloaded instance is returned and the next access tries again. Any exception,
			// including file or zip errors from LoadConfigData, leaves IsLoad false, so loading is
			// retried on a later access.
			if(!IsLoad && null != this_obj && null != CGameApp.singleton && CGameApp.singleton.IsInitEnv())
			{
                try
                {
                    this_obj.LoaderConfig();

                    // IsLoad is set once LoaderConfig returns without throwing, whatever
                    // LoadConfigData returned inside it.
                    IsLoad = true;
                }
                catch (System.Exception)
                {
				}
			}

            return this_obj;
        }
    }

    static public void CreateInstance()
    {
        if (IsCreate)
        {
            return;
        }

        IsCreate = true;

        IsLoad = false;

        this_obj = new T();
    }

    static public void ReleaseInstance()
    {
        this_obj = default(T);

        IsCreate = false;

        IsLoad = false;
    }

    static public void ReLoadConfigData()
    {
        // Only the flag is cleared; the next singleton access reruns LoaderConfig on the same
        // instance.
        IsLoad = false;
    }

    static public bool IsLoadConfig()
    {
        return IsLoad;
    }
    
    // load config file by file name.
    static public bool LoadConfigData(string strFileName)
    {
        if (null == this_obj)
        {
            return false;
        }

        byte[] buf = null;

		string filePath = string.Empty;

        bool bConfigIsExist = Singleton<CVersionManager>.singleton.IsResFileExist("Config/Config.zip", ref filePath);

		if(false == bConfigIsExist)
		{
			return false;
		}

		byte[] buff = File.ReadAllBytes(filePath);

		if(null == buff)
		{
			return false;
		}

        Stream stream = Utils.BytesToStream(buff);
        if (null == stream)
        {
            return false;
        }

        using (ZipInputStream isStream = new ZipInputStream(stream)) 
		{
			string password = Marshal.PtrToStringAnsi(CSDKInterface.LTHD_GetZipEncode());

            isStream.Password = password;

            ZipEntry entry;

            while((entry = isStream.GetNextEntry()) != null) 
            {
                string entryName = entry.Name;

                // Entry names must match strFileName exactly; all other entries are skipped.
                if (!entryName.Equals(strFileName)) 
                {
                    continue;
                }

                int size = 2048;
                byte[] data = new byte[2048];
                
                int entryFileSize = 0;
                
                List<byte[]> resultList = new List<byte[]>();

                while (true) 
                {
                    // The 2048-byte buffer is reused on each pass, so each read is copied into its
                    // own array; for example, a 5000-byte entry read in full chunks gives 2048,
                    // 2048 and 904 bytes.
                    size = isStream.Read(data,0,data.Length);
                    if (size > 0) 
                    {
                        byte[] newData = new byte[size];

                        Array.Copy(data,0,newData,0,size);

                        resultList.Add(newData);
                        
                        entryFileSize = entryFileSize + size;
                    }
                    else 
                    {
                        break;
                    }
                }

                // An empty matching entry is skipped, and the search continues with later entries.
                if (entryFileSize <= 0)
                {
                    continue;
                }

                byte[] entryFileData = new byte[entryFileSize];

                int curIndex = 0;

                foreach(byte[] tmpData in resultList) 
                {
                    if (null != tmpData) 
                    {
                        Array.Copy(tmpData, 0, entryFileData, curIndex, tmpData.Length);

                        curIndex = curIndex + tmpData.Length;
                    }
                }

                if (this_obj.IsNeedConvertEncoding())
                {
                    try
                    {
                        // If the conversion throws, buf stays null and the method returns false.
                        buf = Encoding.Convert(Encoding.GetEncoding("gb18030"), Encoding.UTF8, entryFileData);
                    }
                    catch (System.Exception)
                    {

                    }
                }
                else
                {
                    buf = entryFileData;
                }
                
                // The search stops at the first non-empty matching entry.
                break;
            }

            isStream.Close();
        }

        if (buf == null)
        {
            return false;
        }

        this_obj.LoaderSuccess(strFileName, buf);

        return true;
    }
}
