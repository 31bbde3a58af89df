/*
 * Wraps a Color so XmlSerializer can store it as two attributes: Web holds the RGB as an HTML
 * colour string and Alpha holds the opacity. Each setter keeps the part the other owns, so the
 * attributes can be read back in either order. Implicit conversions let callers swap Color and
 * XmlColor freely.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

namespace QueryViewer
{
    /// <summary>
    /// Serializable Color
    /// </summary>
    public sealed class XmlColor
    {
        private Color m_color = Color.Black;

        public XmlColor()
        {
        }

        public XmlColor(Color c)
        {
            m_color = c;
        }

        public Color GetColor()
        {
            return m_color;
        }

        public void SetColor(Color c)
        {
            m_color = c;
        }

        public static implicit operator Color(XmlColor x)
        {
            return x.GetColor();
        }

        public static implicit operator XmlColor(Color c)
        {
            return new XmlColor(c);
        }

        [XmlAttribute]
        public string Web
        {
            get
            {
                // ColorTranslator.ToHtml drops alpha, which is why Alpha is a separate attribute.
                return ColorTranslator.ToHtml(m_color);
            }
            set
            {
                try
                {
                    if (Alpha == 255)
                    {
                        m_color = ColorTranslator.FromHtml(value);
                    }
                    else
                    {
                        // Keeps the current Alpha: with Alpha 128, setting "#FF0000" gives
                        // half-transparent red.
                        m_color = Color.FromArgb(Alpha, ColorTranslator.FromHtml(value));
                    }
                }
                catch (System.Exception)
                {
                    // Unparseable text falls back to opaque black rather than failing
                    // deserialization.
                    m_color = Color.Black;
                }
            }
        }


        [XmlAttribute]
        public byte Alpha
        {
            get
            {
                return m_color.A;
            }
            set
            {
                if (value != m_color.A)
                m_color = Color.FromArgb(value, m_color);
            }
        }


        /// <summary>
        /// Whether the colour is transparent
        /// </summary>
        /// <returns></returns>
        public bool HasTransparency()
        {
            return Alpha < 255;
        }
    }
}
