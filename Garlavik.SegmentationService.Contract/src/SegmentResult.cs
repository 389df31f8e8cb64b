/*
 * Holds one word from a segmented string together with its start and end values. Each property
 * setter records in __isset that its field was assigned, so a default null or zero can be told
 * from a value that was actually set.
 */
using System;
using System.Text;

namespace Garlavik.SegmentationService.Contract
{
  public class SegmentResult {
    private string _word;
    private int _wordStart;
    private int _wordEnd;

    public Isset __isset;
    [Serializable]
    public struct Isset {
      public bool word;
      public bool wordStart;
      public bool wordEnd;
    }

    public string Word {
      get {
        return _word;
      }
      set {
        __isset.word = true;
        this._word = value;
      }
    }

    public int WordStart {
      get {
        return _wordStart;
      }
      set {
        __isset.wordStart = true;
        this._wordStart = value;
      }
    }

    public int WordEnd {
      get {
        return _wordEnd;
      }
      set {
        __isset.wordEnd = true;
        this._wordEnd = value;
      }
    }
    public SegmentResult() {
    }

    /// <summary>
    /// If Word was never set it is null, and StringBuilder appends no text for it. The result is
    /// then, for example, SegmentResult(Word: ,WordStart: 0,WordEnd: 0).
    /// </summary>
    public override string ToString() {
      StringBuilder __sb = new StringBuilder("SegmentResult(");
      __sb.Append("Word: ");
      __sb.Append(Word);
      __sb.Append(",WordStart: ");
      __sb.Append(WordStart);
      __sb.Append(",WordEnd: ");
      __sb.Append(WordEnd);
      __sb.Append(")");
      return __sb.ToString();
    }
  }
}
