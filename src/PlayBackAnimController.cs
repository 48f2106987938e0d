/*
 * Plays PlayBackAnim at m_PlaySpeed and pulses the button's green channel up and down, one unit
 * per second, while keeping its red, blue and alpha.
 */
using UnityEngine;

public class PlayBackAnimController : MonoBehaviour
{

    public float	m_PlaySpeed = 1f ;
    public float	m_GreenColor = 0;
    public bool		m_bGoUp = true;
    public bool		m_bClockwise;

    public UIButton		m_Color;		   

    void	Start ()
    {
        animation ["PlayBackAnim"].speed = m_PlaySpeed;
        if(m_bClockwise){
        }
    }



    void	Update ()
    {
		if(m_bGoUp){
			m_GreenColor += Time.deltaTime;
			// The value goes slightly past 1 or below 0 before it changes direction.
			if(m_GreenColor > 1){
				m_bGoUp = false;
			}
		}else{
			m_GreenColor -= Time.deltaTime;
			if(m_GreenColor < 0){
				m_bGoUp = true;
			}
		}
		m_Color.Color = new Color(m_Color.Color.r,m_GreenColor, m_Color.Color.b, m_Color.Color.a );
    }



}
