/*
 * Holds one raw segment record that the segmentation contract returns as a list. It has six
 * integer fields, and each is exposed through a property whose setter also sets a matching flag in
 * __isset. That flag lets a caller tell an assigned zero from a field that was never set. ToString
 * reads the six properties and writes them in a fixed order.
 */
using System;
using System.Text;

namespace Garlavik.SegmentationService.Contract
{
  public class RawSegmentResult {
    private int _start;
    private int _length;
    private int _wordType;
    private int _wordId;
    /// <summary>
    /// Stored separately from _wordType, and each has its own property and its own __isset flag.
    /// </summary>
    private int _word_type;
    private int _weight;

    /// <summary>
    /// Every flag starts false on a new instance and turns true only through the property setters.
    /// Assigning a private field directly would leave its flag false.
    /// </summary>
    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool start;
      public bool length;
      public bool wordType;
      public bool wordId;
      public bool word_type;
      public bool weight;
    }

    public int Start {
      get {
        return _start;
      }
      set {
        __isset.start = true;
        this._start = value;
      }
    }

    public int Length {
      get {
        return _length;
      }
      set {
        __isset.length = true;
        this._length = value;
      }
    }

    public int WordType {
      get {
        return _wordType;
      }
      set {
        __isset.wordType = true;
        this._wordType = value;
      }
    }

    public int WordId {
      get {
        return _wordId;
      }
      set {
        __isset.wordId = true;
        this._wordId = value;
      }
    }

    public int Word_type {
      get {
        return _word_type;
      }
      set {
        __isset.word_type = true;
        this._word_type = value;
      }
    }

    public int Weight {
      get {
        return _weight;
      }
      set {
        __isset.weight = true;
        this._weight = value;
      }
    }
    public RawSegmentResult() {
    }

    /// <summary>
    /// Writes, for example, RawSegmentResult(Start: 3,Length: 2,WordType: 0,WordId: 7,Word_type:
    /// 0,Weight: 1). A field that was never set prints as 0, because the __isset flags are not read
    /// here.
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("RawSegmentResult(");
      __sb.Append("Start: ");
      __sb.Append(Start);
      __sb.Append(",Length: ");
      __sb.Append(Length);
      __sb.Append(",WordType: ");
      __sb.Append(WordType);
      __sb.Append(",WordId: ");
      __sb.Append(WordId);
      __sb.Append(",Word_type: ");
      __sb.Append(Word_type);
      __sb.Append(",Weight: ");
      __sb.Append(Weight);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
