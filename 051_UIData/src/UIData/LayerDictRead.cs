/*
 * Keeps one process-wide set of drawing settings read from SQLite files in the folder given by
 * ReadDataFromSQLite.path(). The static constructor fills the set from "default.qydb" the first
 * time the class is touched. LayerDictReadNew then reads "conf.qydb". It puts that file's layers
 * in LayersNew and leaves Layers as it is, but it replaces the text styles, reinforcement levels
 * and steel list. The setters only store the value and raise no change events, so code that shows
 * these collections is not told when they are replaced.
 */
using GUIT;
using System.Data.SQLite;
using System.IO;

namespace UIData
{
  /// <summary>
  /// Neither DimStyles nor DeleteCheck is assigned in this class; both stay null until some caller
  /// sets them.
  /// </summary>
  public static class LayerDictRead
  {
    private static BusinessCollection<Layer> _layers;
    private static BusinessCollection<TextStyle> _textStyles;
    private static BusinessCollection<DimStyle> _dimStyles;
    private static BusinessCollection<LineType> _lineTypes;
    private static BusinessCollection<string> _reinForceLevels;
    private static string _layerCheck;
    private static BusinessCollection<Layer> _layersNew;

    private static string[] _deleteCheck;
    
    /// <summary>
    /// / 钢截面库简化的
    /// </summary>
    private static BusinessCollection<string> _steel;

    /// <summary>
    /// Runs once, before the first use of any member, so every getter below sees data loaded from
    /// "default.qydb".
    /// </summary>
    static LayerDictRead()
    {
      string deffile = Path.Combine(ReadDataFromSQLite.path(), "default.qydb");
      LayerDictRead.Layers = ReadDataFromSQLite.ReadLayerContent(deffile);
      // Line types are read through an overload that takes no file path, unlike the other
      // collections.
      LayerDictRead.LineTypes = ReadDataFromSQLite.ReadLineTypeContent();

      LayerDictRead.TextStyles = ReadDataFromSQLite.ReadTextStyleContent(deffile);

      LayerDictRead.ReinForceLevels = ReadDataFromSQLite.ReadReinContent(deffile);

      // Starts as an empty string rather than null.
      LayerDictRead.LayerCheck = string.Empty;

      // The steel list is loaded here with ReadSteelContent4, while LayerDictReadNew uses
      // ReadSteelContent.
      Steel = ReadDataFromSQLite.ReadSteelContent4(deffile);
    }

    /// <summary>
    /// 读取新的配置文件
    /// </summary>
    public static void LayerDictReadNew()
    {
      string path = Path.Combine(ReadDataFromSQLite.path(), "conf.qydb");
      // Filled only here, and kept apart from Layers, which keeps the default layers.
      LayerDictRead.LayersNew = ReadDataFromSQLite.ReadLayerContent(path);
      LayerDictRead.TextStyles = ReadDataFromSQLite.ReadTextStyleContent(path);
      LayerDictRead.ReinForceLevels = ReadDataFromSQLite.ReadReinContent(path);
      Steel = ReadDataFromSQLite.ReadSteelContent(path);
    }

    public static BusinessCollection<string> Steel
    {
      get { return _steel; }
      set
      {
        // The check compares references; it only skips assigning the same instance again.
        if (_steel != value)
        {
          _steel = value;
        }
      }
    }

    public static string LayerCheck
    {
      get { return _layerCheck; }
      set
      {
        if (_layerCheck != value)
        {
          _layerCheck = value;
        }
      }
    }

    public static string[] DeleteCheck
    {
      get { return _deleteCheck; }
      set
      {
        if (_deleteCheck != value)
        {
          _deleteCheck = value;
        }
      }
    }

    public static BusinessCollection<Layer> Layers
    {
      get { return _layers; }
      set
      {
        if (_layers != value)
        {
          _layers = value;
        }
      }
    }

    public static BusinessCollection<Layer> LayersNew
    {
      get { return _layersNew; }
      set
      {
        if (_layersNew != value)
        {
          _layersNew = value;
        }
      }
    }

    public static BusinessCollection<string> ReinForceLevels
    {
      get { return _reinForceLevels; }
      set
      {
        if (_reinForceLevels != value)
        {
          _reinForceLevels = value;
        }
      }
    }

    public static BusinessCollection<TextStyle> TextStyles
    {
      get { return _textStyles; }
      set
      {
        if (_textStyles != value)
        {
          _textStyles = value;
        }
      }
    }

    public static BusinessCollection<DimStyle> DimStyles
    {
      get { return _dimStyles; }
      set
      {
        if (_dimStyles != value)
        {
          _dimStyles = value;
        }
      }
    }

    public static BusinessCollection<LineType> LineTypes
    {
      get { return _lineTypes; }
      set
      {
        if (_lineTypes != value)
        {
          _lineTypes = value;
        }
      }
    }
  }
}
