/*
 * Represents a number as a double mantissa times an int power of ten, so products, quotients and
 * powers can grow past the double range while the exponent still fits in an int. The constructor
 * and every operator write raw fields into a fresh instance, then call Normalize, which moves
 * digits into the exponent until a finite nonzero mantissa has magnitude in [1,10). Addition and
 * subtraction first rescale the operand with the smaller exponent to match the larger one. The
 * ordering operators and CompareTo rely on this normalized form: the mantissa's sign is the
 * value's sign, and for two values of the same sign the exponent decides before the mantissa.
 */
using System;
using Daldezo.ResumeParse.Common;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.Common.FloatingArithmetic
{    
    /// <summary>
    /// 提供基础数和其自然数次幂 (BASE*(10^POW)) 形式的数的表示和四则运算, 实现计算的同时进行约分, 不会造成溢出(只要指数不溢出)
    /// </summary>
    public sealed class ComplexDouble : IComparable<ComplexDouble>
    {
        /// <summary>
        /// Mantissa; after Normalize a finite nonzero value has magnitude in [1,10) and carries the
        /// number's sign, while zero, infinity and NaN are left as given.
        /// </summary>
        private double basevalue;

        /// <summary>
        /// Exponent of ten, so the represented value is basevalue * 10^power.
        /// </summary>
        private int power;

        /// <summary>
        /// Zero with power 0, built once by the static constructor.
        /// </summary>
        public static ComplexDouble Default;
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ComplexDouble()
        {
            Default = new ComplexDouble(0D);
        }
        /// <summary>
        /// Starts at exponent 0 and lets Normalize move digits into it; for example, 1234.5 becomes
        /// a mantissa of about 1.2345 with power 3, and 0.05 becomes 5 with power -2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComplexDouble(double value)
        {
            power=0;
            this.basevalue=value;
            Normalize();
        }

        /// <summary>
        /// Leaves both fields at zero; each operator fills them and must call Normalize before
        /// returning the instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ComplexDouble()
        {
        }

        //直接获得指数，为未来扩展留出余地
        public int Power
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.power;
            }
            // Sets the exponent without renormalizing; since the mantissa is untouched, the value
            // is scaled by ten to the size of the change, which NaturalIntPower uses to add the
            // exponent part.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.power=value;
            }
        }

        /// <summary>
        /// 返回^num次幂的结果, num小于1时返回null
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComplexDouble NaturalIntPower(int num)
        {
            // Stays null when num is below 1, so callers must check the result.
            ComplexDouble returnVal=null;
            bool validNum=num>=1;
            if (validNum)
            {
                int nPow=this.Power*num;
                // The constructor normalizes the raised mantissa into its own exponent, then the
                // original exponent times num is added; for 2e3 cubed, Math.Pow(2,3)=8 gives 8
                // with power 0, and adding 3*3 yields 8e9.
                returnVal=new ComplexDouble(Math.Pow(this.basevalue, num));
                returnVal.Power+=nPow;
            }
            return returnVal;
        }

        /// <summary>
        /// 标准化当前数所代表的复数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Normalize()
        {
            // Skipping infinity prevents an endless loop, since dividing infinity by 10 never
            // drops below 10; NaN fails both loop conditions and is left unchanged.
            while (!double.IsInfinity(this.basevalue)&&Math.Abs(this.basevalue)>=10)
            {
                basevalue/=10;
                this.power++;
            }
            // Zero fails the first test here, so a zero mantissa keeps whatever power it was built
            // with.
            while (Math.Abs(this.basevalue)>0&&Math.Abs(this.basevalue)<1)
            {
                power--;
                basevalue*=10;
            }
        }

        /// <summary>
        /// 将复数化为带小数的双精度数 将双精度数可能的溢出可能留给用户 如果这个复数无法自动化为实数 结果将为Infinity
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ToDouble()
        {
            // Math.Pow overflows to infinity or underflows to zero when the exponent is outside
            // the double range, so the double can lose a value the object still holds.
            return this.basevalue * Math.Pow(10, this.power);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ComplexDouble operator *(ComplexDouble c1, ComplexDouble c2)
        {
            // Two normalized mantissas multiply into [1,100), so Normalize shifts at most one
            // digit; 5e2 * 4e3 gives 20 with power 5, which becomes 2e6.
            ComplexDouble tmp=new ComplexDouble();
            tmp.basevalue=c1.basevalue*c2.basevalue;
            tmp.power=c1.power+c2.power;
            tmp.Normalize();
            return tmp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ComplexDouble operator *(long number, ComplexDouble c)
        {
            // The long is converted to double before multiplying, and Normalize absorbs whatever
            // magnitude it adds to the mantissa.
            ComplexDouble tmp=new ComplexDouble();
            tmp.basevalue=number*c.basevalue;
            tmp.power=c.power;
            tmp.Normalize();
            return tmp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ComplexDouble operator *(ComplexDouble c, long number)
        {
            ComplexDouble tmp=new ComplexDouble();
            tmp.basevalue=number*c.basevalue;
            tmp.power=c.power;
            tmp.Normalize();
            return tmp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ComplexDouble operator *(double number, ComplexDouble c)
        {
            ComplexDouble tmp=new ComplexDouble();
            tmp.basevalue=number*c.basevalue;
            tmp.power=c.power;
            tmp.Normalize();
            return tmp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ComplexDouble operator *(ComplexDouble c, double number)
        {
            ComplexDouble tmp=new ComplexDouble();
            tmp.basevalue=number*c.basevalue;
            tmp.power=c.power;
            tmp.Normalize();
            return tmp;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ComplexDouble operator /(ComplexDouble c1, ComplexDouble c2)
        {
            // Only an exactly zero mantissa is rejected here.
            if (c2.basevalue==0)
            {
                throw new ArgumentException("The denominator is 0.");
            }
            ComplexDouble c=new ComplexDouble();
            // Normalized mantissas give a quotient in (0.1,10); 2e5 / 4e2 gives 0.5 with power 3,
            // which becomes 5e2.
            c.basevalue=c1.basevalue/c2.basevalue;
            c.power=c1.power-c2.power;
            c.Normalize();
            return c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ComplexDouble operator +(ComplexDouble c1, ComplexDouble c2)
        {
            ComplexDouble c=new ComplexDouble();
            // The result keeps the larger exponent, and the other mantissa is scaled by a negative
            // power of ten; 3e4 + 5e2 gives 3 + 5*0.01 = 3.05 with power 4. When the exponents
            // differ by more than a double can express, Math.Pow returns 0 and the smaller term is
            // dropped.
            if (c1.power>=c2.power)
            {
                c.basevalue=c1.basevalue+c2.basevalue*Math.Pow(10,c2.power-c1.power);
                c.power=c1.power;
            }
            else
            {
                c.basevalue=c2.basevalue+c1.basevalue*Math.Pow(10,c1.power-c2.power);
                c.power=c2.power;
            }
            c.Normalize();
            return c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ComplexDouble operator -(ComplexDouble c1, ComplexDouble c2)
        {
            ComplexDouble c=new ComplexDouble();
            // Aligns to the larger exponent as addition does; 1e3 - 5e2 gives 1 - 0.5 = 0.5 with
            // power 3, which becomes 5e2, while equal operands leave a zero mantissa that keeps
            // power 3.
            if (c1.power<c2.power)
            {
                c.basevalue=c1.basevalue*Math.Pow(10,c1.power-c2.power)-c2.basevalue;
                c.power=c2.power;
            }
            else
            {
                c.basevalue=c1.basevalue-c2.basevalue*Math.Pow(10,c2.power-c1.power);
                c.power=c1.power;
            }
            c.Normalize();
            return c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(ComplexDouble c1, ComplexDouble c2)
        {
            // Two nulls are equal and null against an instance is not; ReferenceEquals avoids
            // recursing into this operator.
            if (ReferenceEquals(c1, null)||ReferenceEquals(c2, null))
            {
                return ReferenceEquals(c1, c2);
            }
            // This field-by-field test equals numeric equality only for normalized values, and a
            // NaN mantissa never compares equal.
            return c1.power==c2.power&&c1.basevalue==c2.basevalue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(ComplexDouble c1, ComplexDouble c2)
        {
            return !(c1==c2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator <(ComplexDouble c1, ComplexDouble c2)
        {
            bool result=false;
            if (c1.basevalue!=0&&c2.basevalue!=0&&(c1.basevalue>0)==(c2.basevalue>0))
            {
                // With both mantissas nonzero and of the same sign, the exponent decides first
                // (reversed for negatives) and the mantissa breaks ties.
                if (c1.basevalue>0?c1.power<c2.power:c1.power>c2.power)
                {
                    result=true;
                }
                else if (c1.power==c2.power)
                {
                    result=c1.basevalue<c2.basevalue;
                }
                else
                {
                    result=false;
                }
            }
            else
            {
                // When either value is zero or the signs differ, the normalized mantissa carries
                // the value's sign, so comparing mantissas alone orders them; for example, 0
                // against 1e-5 compares 0 < 1.
                result=c1.basevalue<c2.basevalue;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator <=(ComplexDouble c1, ComplexDouble c2)
        {
            bool result=false;
            if (c1.basevalue!=0&&c2.basevalue!=0&&(c1.basevalue>0)==(c2.basevalue>0))
            {
                // Same rule as <, except the mantissa tie-break on equal exponents allows
                // equality.
                if (c1.basevalue>0?c1.power<c2.power:c1.power>c2.power)
                {
                    result=true;
                }
                else if (c1.power==c2.power)
                {
                    result=c1.basevalue<=c2.basevalue;
                }
                else
                {
                    result=false;
                }
            }
            else
            {
                result=c1.basevalue<=c2.basevalue;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator >(ComplexDouble c1, ComplexDouble c2)
        {
            bool result=true;
            if (c1.basevalue!=0&&c2.basevalue!=0&&(c1.basevalue>0)==(c2.basevalue>0))
            {
                // Mirror of <: among positives the larger exponent wins and among negatives the
                // smaller one, so -2e1 > -5e3 holds because 1 < 3.
                if (c1.basevalue>0?c1.power>c2.power:c1.power<c2.power)
                {
                    result=true;
                }
                else if (c1.power==c2.power)
                {
                    result=c1.basevalue>c2.basevalue;
                }
                else
                {
                    result=false;
                }
            }
            else
            {
                result=c1.basevalue>c2.basevalue;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator >=(ComplexDouble c1, ComplexDouble c2)
        {
            bool result=true;
            if (c1.basevalue!=0&&c2.basevalue!=0&&(c1.basevalue>0)==(c2.basevalue>0))
            {
                // Mirrors >, with the equal-exponent tie-break allowing equality.
                if (c1.basevalue>0?c1.power>c2.power:c1.power<c2.power)
                {
                    result=true;
                }
                else if (c1.power==c2.power)
                {
                    result=c1.basevalue>=c2.basevalue;
                }
                else
                {
                    result=false;
                }
            }
            else
            {
                result=c1.basevalue>=c2.basevalue;
            }
            return result;
        }

        /// <summary>
        /// A指数较大, return 1
        ///
        /// 符号不同或有一方的底为0, 比较底的大小
        ///
        /// B指数较大, return -1
        ///
        /// 指数相同比较底的大小
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(ComplexDouble other)
        {
            // A positive mantissa product means both values are nonzero with the same sign, the
            // only case where exponents matter, so the ordering operators decide; mantissas in
            // [1,10) cannot overflow this product.
            bool flags=!(this.basevalue*other.basevalue<=0);
            if (flags)
            {
                if (this>other)
                {
                    return 1;
                }
                if (this<other)
                {
                    return -1;
                }
                return 0;
            }
            // A zero or a sign difference is decided by the mantissas alone, as in the operators.
            return this.basevalue.CompareTo(other.basevalue);
        }
    }
}
