// Stand-in for the INIParser asset (global namespace): reads and writes an INI file, handing the
// parsing and formatting on to the NuGet package ini-parser-netstandard (namespace IniParser).
// Open reads the file if it exists (else starts empty); Close writes it back if anything was
// written. Numbers are written and read with the invariant culture.
using System;
using System.Globalization;
using System.IO;
using IniParser.Model;
using IniParser.Parser;

public class INIParser
{
    string path;
    IniData data = new IniData();
    bool changed;

    public void Open(string path)
    {
        this.path = path;
        changed = false;
        data = null;
        if (!string.IsNullOrEmpty(path) && File.Exists(path))
        {
            IniDataParser parser = new IniDataParser();
            parser.Configuration.AllowDuplicateKeys = true;
            parser.Configuration.OverrideDuplicateKeys = true;
            parser.Configuration.AllowDuplicateSections = true;
            parser.Configuration.AllowKeysWithoutSection = true;
            try
            {
                data = parser.Parse(KeepIniLines(File.ReadAllText(path)));
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError("INIParser: cannot read " + path + ": " + e.Message);
                data = null;
            }
        }
        if (data == null)
        {
            data = new IniData();
        }
    }

    // Drops the lines that are neither blank, a comment, a [section] nor a key=value pair.
    static string KeepIniLines(string text)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (string raw in text.Split('\n'))
        {
            string line = raw.TrimEnd('\r');
            string t = line.Trim();
            if (t.Length == 0 || t.StartsWith(";") || (t.StartsWith("[") && t.EndsWith("]")) || t.IndexOf('=') > 0)
            {
                sb.Append(line).Append('\n');
            }
        }
        return sb.ToString();
    }

    public void Close()
    {
        if (changed && !string.IsNullOrEmpty(path))
        {
            File.WriteAllText(path, data.ToString());
        }
        changed = false;
    }

    string Read(string section, string key)
    {
        if (!data.Sections.ContainsSection(section))
        {
            return null;
        }
        KeyDataCollection keys = data.Sections[section];
        if (!keys.ContainsKey(key))
        {
            return null;
        }
        return keys[key];
    }

    void Write(string section, string key, string value)
    {
        if (!data.Sections.ContainsSection(section))
        {
            data.Sections.AddSection(section);
        }
        KeyDataCollection keys = data.Sections[section];
        if (keys.ContainsKey(key))
        {
            keys[key] = value;
        }
        else
        {
            keys.AddKey(key, value);
        }
        changed = true;
    }

    public string ReadValue(string section, string key, string defaultValue)
    {
        string value = Read(section, key);
        return value ?? defaultValue;
    }

    public bool ReadValue(string section, string key, bool defaultValue)
    {
        string value = Read(section, key);
        if (value == null)
        {
            return defaultValue;
        }
        value = value.Trim();
        if (value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }
        if (value == "0" || value.Equals("false", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }
        return defaultValue;
    }

    public double ReadValue(string section, string key, double defaultValue)
    {
        string value = Read(section, key);
        double result;
        if (value != null && double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            return result;
        }
        return defaultValue;
    }

    public void WriteValue(string section, string key, string value)
    {
        Write(section, key, value ?? "");
    }

    public void WriteValue(string section, string key, bool value)
    {
        Write(section, key, value ? "1" : "0");
    }

    public void WriteValue(string section, string key, int value)
    {
        Write(section, key, value.ToString(CultureInfo.InvariantCulture));
    }

    public void WriteValue(string section, string key, float value)
    {
        Write(section, key, value.ToString("R", CultureInfo.InvariantCulture));
    }
}
