# Prelude of every decode module (006 ModuleExtensions runs it after the configuration lines).
# Scripts draw through the .NET class NPyServer.Drawing.
import clr
clr.AddReference('NPyServer')
from NPyServer import Drawing

# Number to text, as ParameterConvert writes $0(x) $1(x) $2(x) $3(x) $03(x):
# fixed 0, 1, 2 or 3 decimals; str03 up to 3 decimals without trailing zeros.
def str0(x):
    return '%.0f' % x

def str1(x):
    return '%.1f' % x

def str2(x):
    return '%.2f' % x

def str3(x):
    return '%.3f' % x

def str03(x):
    return ('%.3f' % x).rstrip('0').rstrip('.')
