using UnityEngine;

/// <summary>
/// Stores arrays and vectors in PlayerPrefs as one delimited string per key.
/// </summary>
public static class PlayerPrefsX  
{
	/// <summary>
	/// Stores a Vector3 in PlayerPrefs
	/// </summary>
	/// <returns> True if the vector has been set successfully. Otherwise False.</returns>
	/// <param name="key"> The key to identify the Vector3 in PlayerPrefs </param>
	/// <param name="vector"> The Vector3 to store </param>
	public static bool SetVector3( string key, Vector3 vector )
	{
		return SetFloatArray( key, new float[] {vector.x, vector.y, vector.z} );
	}
	
	/// <summary>
	/// Get a Vector3 from PlayerPrefs.	
	/// </summary>
	/// <returns> The Vector3 associated with the key. </returns>
	/// <param name="key"> The key to identify the Vector3 in PlayerPrefs </param>
	public static Vector3 GetVector3( string key )
	{
		float[] floatArray = GetFloatArray( key );
		// A missing key, or fewer than three stored values, gives Vector3.zero.
		if( floatArray.Length <3 )
			return Vector3.zero;
		else
			return new Vector3( floatArray[0], floatArray[1], floatArray[2] );
	}
	
	/// <summary>
	/// Stores a bool array in the PlayerPrefs.
	/// </summary>
	/// <returns> True if the array has been set successfully. Otherwise False.</returns>
	/// <param name="key"> The key to identify the bool array in PlayerPrefs </param>
	/// <param name="boolArray"> The bool array to store </param>
	public static bool SetBoolArray( string key, params bool[] boolArray )
	{
		// An empty array is not written and returns false, so the key keeps whatever it held
		// before.
		if(boolArray.Length == 0 )
			return false;
		
		var theString = new System.Text.StringBuilder();
		
		// Values are joined with '|' and no trailing separator, e.g. {true, false} becomes
		// "True|False".
		for(int i=0; i<(boolArray.Length-1); i++)
		{
			theString.Append( boolArray[i] ).Append( "|" );
		}
		theString.Append( boolArray[boolArray.Length-1] );

		// Any exception from SetString is reported as false rather than thrown.
		try
		{
			PlayerPrefs.SetString( key, theString.ToString() );
		}
		catch
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Gets a  bool array from the PlayerPrefs.
	/// </summary>
	/// <returns> The bool array associated with the key. </returns>
	/// <param name="key"> The key to identify the bool array in PlayerPrefs </param>
	public static bool[] GetBoolArray( string key )
	{
		if( PlayerPrefs.HasKey( key ))
		{
			// Split on the '|' character. An entry that Convert cannot parse throws here.
			string[] theStrings = PlayerPrefs.GetString( key ).Split( "|"[0] );
			bool[] boolArray = new bool[theStrings.Length];
			
			for(int i=0; i<(theStrings.Length); i++)
			{
				boolArray[i] = System.Convert.ToBoolean(theStrings[i]);
			}
			return boolArray;
		}
	
		// A missing key gives an empty array, never null.
		return new bool[0];
	}
	
	/// <summary>
	/// Gets a  bool array from the PlayerPrefs. You define a default value and the length os the array if their isnt an entry for the key.
	/// </summary>
	/// <returns> The bool array associated with the key. If the PlayerPrefs does not contain an array associated with the key you will receive an array of length defaultSize filled with the value defaultValue.</returns>
	/// <param name="key"> The key to identify the bool array in PlayerPrefs </param>
	public static bool[] GetBoolArray( string key, bool defaultValue, int defaultSize )
	{
		// The default is used only when the key is absent. A stored array comes back as stored,
		// even if its length differs from defaultSize.
		if( PlayerPrefs.HasKey( key ))
		{
			return GetBoolArray( key );
		}
		else
		{
			var boolArray = new bool[defaultSize];
			for(int i=0; i<defaultSize ; i++)
			{
				boolArray[i] = defaultValue;
			}
			return boolArray;
		}
	}
	
	/// <summary>
	/// Stores an int array in the PlayerPrefs.
	/// </summary>
	/// <returns> True if the array has been set successfully. Otherwise False.</returns>
	/// <param name="key"> The key to identify the int array in PlayerPrefs </param>
	/// <param name="intArray"> The int array to store </param>
	public static bool SetIntArray( string key, params int[] intArray )
	{
		if(intArray.Length == 0 )
			return false;
		
		var theString = new System.Text.StringBuilder();
		
		for(int i=0; i<(intArray.Length-1); i++)
		{
			// For example {3, 14} is saved as "3|14".
			theString.Append( intArray[i] ).Append( "|" );
		}
		theString.Append( intArray[intArray.Length-1] );
		
		try
		{
			PlayerPrefs.SetString( key, theString.ToString() );
		}
		catch
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Gets a  int array from the PlayerPrefs.
	/// </summary>
	/// <returns> The int array associated with the key. </returns>
	/// <param name="key"> The key to identify the int array in PlayerPrefs </param>
	public static int[] GetIntArray( string key )
	{
		if( PlayerPrefs.HasKey( key ))
		{
			string[] theStrings = PlayerPrefs.GetString( key ).Split( "|"[0] );
			int[] intArray = new int[theStrings.Length];
			
			for(int i=0; i<(theStrings.Length); i++)
			{
				intArray[i] = System.Convert.ToInt32(theStrings[i]);
			}
			return intArray;
		}
		
		return new int[0];
	}
	
	/// <summary>
	/// Gets a  int array from the PlayerPrefs. You define a default value and the length os the array if their isnt an entry for the key.
	/// </summary>
	/// <returns> The int array associated with the key. If the PlayerPrefs does not contain an array associated with the key you will receive an array of length defaultSize filled with the value defaultValue.</returns>
	/// <param name="key"> The key to identify the int array in PlayerPrefs </param>
	public static int[] GetIntArray( string key, int defaultValue, int defaultSize )
	{
		if( PlayerPrefs.HasKey( key ))
		{
			return GetIntArray( key );
		}
		else
		{
			var intArray = new int[defaultSize];
			for(int i=0; i<defaultSize ; i++)
			{
				intArray[i] = defaultValue;
			}
			return intArray;
		}
	}
	
	/// <summary>
	/// Stores a float array in the PlayerPrefs.
	/// </summary>
	/// <returns> True if the array has been set successfully. Otherwise False.</returns>
	/// <param name="key"> The key to identify the float array in PlayerPrefs </param>
	/// <param name="floatArray"> The float array to store </param>
	public static bool SetFloatArray( string key, params float[] floatArray )
	{
		if(floatArray.Length == 0 )
			return false;
		
		var theString = new System.Text.StringBuilder();
		
		for(int i=0; i<(floatArray.Length-1); i++)
		{
			// Append and Convert.ToSingle both follow the current culture, so saving and loading
			// need the same culture to give back the same numbers.
			theString.Append( floatArray[i] ).Append( "|" );
		}
		theString.Append( floatArray[floatArray.Length-1] );
		
		try
		{
			PlayerPrefs.SetString( key, theString.ToString() );
		}
		catch
		{
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Gets a  float array from the PlayerPrefs.
	/// </summary>
	/// <returns> The float array associated with the key. </returns>
	/// <param name="key"> The key to identify the float array in PlayerPrefs </param>
	public static float[] GetFloatArray( string key )
	{
		if( PlayerPrefs.HasKey( key ))
		{
			string[] theStrings = PlayerPrefs.GetString( key ).Split( "|"[0] );
			float[] floatArray = new float[theStrings.Length];
			
			for(int i=0; i<(theStrings.Length); i++)
			{
				floatArray[i] = System.Convert.ToSingle(theStrings[i]);
			}
			return floatArray;
		}
		
		return new float[0];
	}
	
	/// <summary>
	/// Gets a  float array from the PlayerPrefs. You define a default value and the length os the array if their isnt an entry for the key.
	/// </summary>
	/// <returns> The float array associated with the key. If the PlayerPrefs does not contain an array associated with the key you will receive an array of length defaultSize filled with the value defaultValue.</returns>
	/// <param name="key"> The key to identify the float array in PlayerPrefs </param>
	public static float[] GetFloatArray( string key, float defaultValue, int defaultSize )
	{
		if( PlayerPrefs.HasKey( key ))
		{
			return GetFloatArray( key );
		}
		else
		{
			var floatArray = new float[defaultSize];
			for(int i=0; i<defaultSize ; i++)
			{
				floatArray[i] = defaultValue;
			}
			return floatArray;
		}
	}
	
	/// <summary>
	/// Stores a string array in the PlayerPrefs.
	/// </summary>
	/// <returns> True if the array has been set successfully. Otherwise False.</returns>
	/// <param name="key"> The key to identify the string array in PlayerPrefs </param>
	/// <param name="stringArray"> The string array to store </param>
	/// <param name="separator"> A character to separate the strings.</param>
	public static bool SetStringArray( string key, char separator, params string[] stringArray)
	{
		// Entries are not escaped, so a string containing the separator comes back split into
		// extra entries.
		if(stringArray.Length == 0 )
			return false;
		
		try
		{
			PlayerPrefs.SetString( key, string.Join(separator.ToString(), stringArray) );
		}
		catch
		{
			return false;
		}
		
		return true;
	}
	public static bool SetStringArray( string key, params string[] stringArray)
	{
		// Uses newline as the separator. GetStringArray without a separator uses the same one.
		if(!SetStringArray(key,'\n',stringArray))
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Gets a  string array from the PlayerPrefs.
	/// </summary>
	/// <returns> The string array associated with the key. </returns>
	/// <param name="key"> The key to identify the string array in PlayerPrefs </param>
	/// <param name="separator"> A character to separate the strings.</param>
	public static string[] GetStringArray( string key, char separator)
	{
		if( PlayerPrefs.HasKey( key ))
		{
			// A stored empty string splits into one empty entry, not zero entries.
			return PlayerPrefs.GetString(key).Split(separator);
		}
		
		return new string[0];
	}
	public static string[] GetStringArray( string key )
	{
		if( PlayerPrefs.HasKey( key ))
		{
			return PlayerPrefs.GetString(key).Split('\n');
		}
		return new string[0];
	}
	
	/// <summary>
	/// Gets a  string array from the PlayerPrefs. You define a default value and the length os the array if their isnt an entry for the key.
	/// </summary>
	/// <returns> The string array associated with the key. If the PlayerPrefs does not contain an array associated with the key you will receive an array of length defaultSize filled with the value defaultValue.</returns>
	/// <param name="key"> The key to identify the string array in PlayerPrefs </param>
	/// <param name="separator"> A character to separate the strings. </param>
	public static string[] GetStringArray( string key, char separator, string defaultValue, int defaultSize )
	{
		if( PlayerPrefs.HasKey( key ))
		{
			return PlayerPrefs.GetString( key ).Split( separator );
		}
		else
		{
			var stringArray = new string[defaultSize];
			for(int i=0; i<defaultSize ; i++)
			{
				stringArray[i] = defaultValue;
			}
			return stringArray;
		}
	}
	public static string[] GetStringArray( string key, string defaultValue, int defaultSize )
	{
		return GetStringArray( key,'\n',defaultValue, defaultSize );
	}
	
}
