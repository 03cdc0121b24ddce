/*
 * Drives timed calls to an XIEmitterEventTrigger's onBron from a per-frame Update. Fire(times)
 * runs a schedule of ascending trigger times and passes each phase index. Fire(delay, interval)
 * and Bron fire a first shot after the delay and later ones at the interval, either endlessly or
 * for a fixed count. Pause holds everything for a given time, and Stop ends firing until the next
 * Fire or Bron.
 */
using UnityEngine;

public class XEmitter
{
	
	private const byte DELAY = 0;
	private const byte INTERVAL = 1;
	
	private float[] _trigger_times;
	private int _trigger_curr_phase;
	private int _trigger_end_phase;
	
	private bool _time_set_mode;
	
	protected float _delaytime ;
	protected float _intervaltime ;
	protected XIEmitterEventTrigger _bron;
	
	private float _currtime ;
	private float _insert_time;
	
	private byte _count_state ;
	
	private int _bronMax;
	private int _bronCount ;
	
	private bool _pause;
	
	protected bool _unFire;
	
	public XEmitter (XIEmitterEventTrigger bron)
	{
		_unFire = true;
		_pause = false;
		_bron = bron;
		_bronCount = -1;
	}
	
	
	
	public XEmitter()
	{
		_unFire = true;
		_pause = false;
		_bronCount = -1;
	}
	
	public void SetTrigger (XIEmitterEventTrigger bron)
	{
		_bron = bron; 
	}
	
	/**
	 * 发射,采用按延时时间发射
	 * @params delay:延时(第一发子弹发射的延时)
	 * @params interval:子弹发射间隔
	 * */
	public void Fire (float delay, float interval)
	{
		
		_time_set_mode = false;
		_count_state = DELAY;
		_currtime = 0;
		
		_delaytime = delay ;
		_intervaltime = interval ;
		
		// After Stop, or when Bron was never called, _bronCount is -1, so _bronMax becomes -1 too
		// and the emitter fires without end.
		if(_bronCount < 0){
			_bronMax = _bronCount ;
		}
		
		_unFire = false;
		
	}
	
	/**
	 * 发射,按时机发射
	 * @param times:时机数组,按升序排设置时间
	 **/
	public void Fire (float[] trigger_times)
	{
		_count_state = INTERVAL;
		_time_set_mode = true;
		_trigger_times = trigger_times; 
		_trigger_curr_phase = 0;
		_trigger_end_phase = trigger_times.Length;
		_currtime = 0 ;
		_unFire = false;
	
	}
	
	/**
	 * 发射,按时机发射,继续发射
	 * @param times:时机数组,按升序排设置时间
	 * @param phase:当前阶段
	 **/
	public void Fire (float[] trigger_times, int phase)
	{
		Fire (trigger_times);
		_trigger_curr_phase = phase;
	
	}
	
	/**
	 * 停止发射
	 **/
	public void Stop()
	{
		_bronCount = -1 ;
		_unFire = true;
	}
	
	/**
	 * 暂停发射
	 * @param delay:延时(第一发子弹发射的延时)
	 **/
	public void Pause(float delay)
	{
		// The pause length shares _delaytime with the first-shot delay, so it replaces that delay
		// as well.
		_pause = true ;
		_delaytime = delay;
		
		_insert_time = 0 ;
	}
	
	/**
	 * 发射,按给定数量,采用按延时时间发射
	 * @params count:生成几次;
	 * @params delay:延时(第一发子弹发射的延时)
	 * @params interval:子弹发射间隔
	 * */
	public void Bron (int count, float delay, float interval)
	{
		
		_count_state = DELAY;
		
		_bronMax = count ;
		
		_bronCount = count ;
		
		Fire(delay,interval);
		
	}
	
	/**
	 * 是否启动了
	 * */
	public bool isUnFire ()
	{
		return _unFire;
	}
	
	/**
	 * 卡帧更新
	 * */
	public virtual void Update ()
	{
		
		if(_unFire) return ;
		
		if(_pause){
			_insert_time += Time.deltaTime ;
			if(_insert_time >= _delaytime){
			    _pause = false ;
			}else{
				return ;
			}
		}
		
		if (_time_set_mode) {
			if (_trigger_times == null || _trigger_times.Length <= _trigger_curr_phase)
				return;
				
			_currtime += Time.deltaTime ;
			// At most one phase fires per Update, even if several trigger times have passed.
			if (_currtime >= _trigger_times [_trigger_curr_phase]) {
				_bron.onBron (_trigger_curr_phase);
				
				_trigger_curr_phase++;
				
				if (_trigger_curr_phase == _trigger_end_phase)
				{
					Stop();
				}
			}
			
		} else {
			
			
			switch (_count_state) {
			//延时计数    
			case DELAY :
				
				
				_currtime += Time.deltaTime ;
				
				// Counts shots already fired. For Bron(3, d, i), shot 0 fires after d and shots 1
				// and 2 after i each; the third shot brings _bronCount to 0 and stops. In endless
				// mode the count is 0 once, then _bronCount drops below 0 and INTERVAL takes over.
				// Bron(0, ...) behaves the same way.
				int bronCount = _bronMax - _bronCount ;
				
				bool just_fire = ( bronCount == 0 );
				
				if(just_fire?_currtime >= _delaytime: _currtime >= _intervaltime ){
					_bron.onBron( bronCount  );
					
					_bronCount--;
					
					if(_bronCount<0){
						_count_state = INTERVAL ;
					}else if(_bronCount==0){
						Stop();
					}
					
					// Subtracting rather than zeroing keeps the overshoot, so shot times do not
					// drift.
					_currtime -= just_fire?_delaytime:_intervaltime ;
				}
				
			break;
			//间隔计数    
			case INTERVAL :
				
				_currtime += Time.deltaTime ;
				
				
				if(_currtime>=_intervaltime){
					_bron.onBron( -1 );
					_currtime = 0 ;
					
					if(_bronCount==0){
						Stop();
					}
				}
				
			break;
				
			}	
			
		}
		
	}
	
	
	
}
