/*
 * Rescales a phrase's field probabilities to cover only the subfields of one paragraph and stores
 * the result on the phrase, ordered from most to least probable.
 */
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.ResumeParser.Helper;

namespace Daldezo.ResumeParse.ResumeParser
{
    public sealed class ResumeBuilderHelper
    {
       public static void GetParagraphFieldProbability(Phrase phrase, string paragraphName)
       {
          
           // Returns without touching SubFieldProbabilityDic when there is nothing to rescale.
           if(phrase==null||phrase.FieldProbabilityDic==null)
           {
               return;
           }

           // Replaces any earlier subfield values, so each call starts fresh.
           phrase.SubFieldProbabilityDic=new Dictionary<string, double>();
           var subFieldProbabilityDic = new Dictionary<string,double>();
          
            var tags = ParagraphFieldHelper.SubParagraphFieldListDic[paragraphName];
           double sumValues = 0;
           foreach (var component in tags)
           {
               sumValues += phrase.FieldProbabilityDic[component];
           }
           if(sumValues>0)
           {
               foreach (var component in tags)
               {
                   // Divides by the sum so the values add to 1; for example, 0.2 and 0.6 give a
                   // sum of 0.8 and become 0.25 and 0.75.
                   subFieldProbabilityDic.Add(component, phrase.FieldProbabilityDic[component]/sumValues);
               }
           }
           else
           {
               foreach (var component in tags)
               {
                   // When all subfield probabilities are zero, they are shared evenly, so four
                   // tags get 0.25 each; an empty tag list adds nothing.
                   subFieldProbabilityDic.Add(component,1.0/tags.Count);
               }
           }
           if (subFieldProbabilityDic.Count > 0)
           {
               // Entries are added in descending probability order.
               foreach (var tag in from p in subFieldProbabilityDic
                                   orderby p.Value descending
                                   select p)
               {
                   phrase.SubFieldProbabilityDic.Add(tag.Key,tag.Value);
               }
           }
        }
    }
}
